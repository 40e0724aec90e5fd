<%@ Page Language="C#" MasterPageFile="~/City Employee/City_Emp.master" Inherits="Admin_Action" Title="Action" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    Order no: <asp:Label ID="Label1" runat="server" />
</asp:Content>
