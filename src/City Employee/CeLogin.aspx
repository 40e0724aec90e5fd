<%@ Page Language="C#" MasterPageFile="~/City Employee/City_Emp.master" Inherits="City_Employee_CeLogin" Title="Sign in" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>City employee sign in</h2>
    Email: <asp:TextBox ID="txtemail" runat="server" /><br />
    Password: <asp:TextBox ID="txtpass" runat="server" TextMode="Password" /><br />
    <asp:Button ID="btnlogin" runat="server" Text="Sign in" OnClick="btnlogin_Click" />
    <asp:Label ID="lblmsg" runat="server" /><br />
    <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/Forget_password.aspx" Text="Forgot password?" />
</asp:Content>
