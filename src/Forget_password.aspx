<%@ Page Language="C#" Inherits="Forget_password" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Forgot password</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="Label1" runat="server" Text="Email:" AssociatedControlID="TextBox1" />
        <asp:TextBox ID="TextBox1" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="Send my password" OnClick="Button1_Click" />
        <br /><asp:Label ID="lblerror" runat="server" />
        <br /><asp:Label ID="lblerror1" runat="server" ForeColor="Red" />
    </form>
</body>
</html>
