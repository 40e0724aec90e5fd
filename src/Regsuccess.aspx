<%@ Page Language="C#" MasterPageFile="~/City Employee/City_Emp.master" Inherits="Regsuccess" Title="Registration" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblreg" runat="server" />
</asp:Content>
