<%@ Page Language="C#" MasterPageFile="~/City Employee/City_Emp.master" Title="Home" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>Welcome to the city employees' pages.</p>
    <asp:HyperLink runat="server" NavigateUrl="~/City Employee/CeLogin.aspx" Text="City employee sign in" />
</asp:Content>
