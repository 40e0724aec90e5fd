<%@ Page Language="C#" Inherits="City_Employee_Profile" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Profile</title>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdateProgress ID="UpdateProgress1" runat="server" AssociatedUpdatePanelID="UpdatePanel1">
        <ProgressTemplate>Loading...</ProgressTemplate>
    </asp:UpdateProgress>
    <asp:Label ID="lblacc" runat="server" Text="My Account" />
    <asp:SiteMapPath ID="SiteMapPath1" runat="server" />
    <p>
        <asp:LinkButton ID="lnk1" runat="server" Text="General Profile" OnClick="lnk1_Click" /> |
        <asp:LinkButton ID="lnk2" runat="server" Text="Edit Profile" OnClick="lnk2_Click" /> |
        <asp:LinkButton ID="lnk3" runat="server" Text="Change Password" OnClick="lnk3_Click" /> |
        <asp:LinkButton ID="lnk4" runat="server" Text="Connection Works" OnClick="lnk4_Click" /> |
        <asp:LinkButton ID="lnk5" runat="server" Text="Complaints" OnClick="lnk5_Click" /> |
        <asp:LinkButton ID="lnk6" runat="server" Text="Sign Out" OnClick="lnk6_Click" />
    </p>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <Triggers>
            <asp:AsyncPostBackTrigger ControlID="lnk1" EventName="Click" />
            <asp:AsyncPostBackTrigger ControlID="lnk2" EventName="Click" />
            <asp:AsyncPostBackTrigger ControlID="lnk3" EventName="Click" />
            <asp:AsyncPostBackTrigger ControlID="lnk4" EventName="Click" />
            <asp:AsyncPostBackTrigger ControlID="lnk5" EventName="Click" />
            <asp:PostBackTrigger ControlID="btnimgcncl" />
            <asp:PostBackTrigger ControlID="btnimgtry" />
            <asp:PostBackTrigger ControlID="btnimgsave" />
        </Triggers>
        <ContentTemplate>
            <asp:MultiView ID="mvuser" runat="server" ActiveViewIndex="0">
                <asp:View ID="vgenp" runat="server">
                    <asp:Image ID="imgdefpro" runat="server" Width="120" /><br />
                    <asp:Label ID="Label1" runat="server" Text="First name:" /> <asp:Label ID="lblfnm" runat="server" /><br />
                    <asp:Label ID="Label3" runat="server" Text="Last name:" /> <asp:Label ID="lbllnm" runat="server" /><br />
                    <asp:Label ID="Label5" runat="server" Text="User name:" /> <asp:Label ID="lblunm" runat="server" /><br />
                    <asp:Label ID="Label7" runat="server" Text="Age:" /> <asp:Label ID="lblage" runat="server" /><br />
                    <asp:Label ID="Label9" runat="server" Text="Date of joining:" /> <asp:Label ID="lbldoj" runat="server" /><br />
                    <asp:Label ID="Label2" runat="server" Text="Email:" /> <asp:Label ID="lblemail" runat="server" /><br />
                    <asp:Label ID="Label6" runat="server" Text="Mobile:" /> <asp:Label ID="lblmob" runat="server" /><br />
                    <asp:Label ID="Label8" runat="server" Text="Address:" /> <asp:TextBox ID="txtloc" runat="server" ReadOnly="true" /><br />
                    <asp:Label ID="Label10" runat="server" Text="Pin code:" /> <asp:Label ID="lblpin" runat="server" /><br />
                    <asp:Label ID="Label11" runat="server" Text="City:" /> <asp:Label ID="lblcity" runat="server" />
                </asp:View>
                <asp:View ID="veditp" runat="server">
                    <asp:Image ID="imgpropic" runat="server" Width="120" /><br />
                    <asp:FileUpload ID="fupropic" runat="server" />
                    <asp:Button ID="btnimgcncl" runat="server" Text="Cancel" OnClick="btnimgcncl_Click" />
                    <asp:Button ID="btnimgtry" runat="server" Text="Try" OnClick="btnimgtry_Click" />
                    <asp:Button ID="btnimgsave" runat="server" Text="Save" OnClick="btnimgsave_Click" />
                    <asp:Label ID="lblerr" runat="server" ForeColor="Red" /><br />
                    <asp:Label ID="Label4" runat="server" Text="First name:" /> <asp:TextBox ID="txtfnm" runat="server" /><br />
                    <asp:Label ID="Label12" runat="server" Text="Last name:" /> <asp:TextBox ID="txtlnm" runat="server" /><br />
                    <asp:Label ID="Label14" runat="server" Text="User name:" /> <asp:TextBox ID="txtunm" runat="server" /><br />
                    <asp:Label ID="Label16" runat="server" Text="Age:" /> <asp:TextBox ID="txtage" runat="server" /><br />
                    <asp:Label ID="Label18" runat="server" Text="Email:" /> <asp:TextBox ID="txtemail" runat="server" /><br />
                    <asp:Label ID="Label20" runat="server" Text="Mobile:" /> <asp:TextBox ID="txtmob" runat="server" /><br />
                    <asp:Label ID="Label22" runat="server" Text="Address:" /> <asp:TextBox ID="txtloc2" runat="server" /><br />
                    <asp:Label ID="Label23" runat="server" Text="Pin code:" /> <asp:TextBox ID="txtpin" runat="server" /><br />
                    <asp:Label ID="Label25" runat="server" Text="City:" /> <asp:DropDownList ID="ddluserct" runat="server" /><br />
                    <asp:Button ID="btnupdt" runat="server" Text="Update" OnClick="btnupdt_Click" />
                    <asp:Button ID="btncncl" runat="server" Text="Cancel" OnClick="btncncl_Click" />
                </asp:View>
                <asp:View ID="vchngpass" runat="server">
                    Old password: <asp:TextBox ID="txtoldpass" runat="server" TextMode="Password" />
                    <asp:Button ID="btnverify" runat="server" Text="Verify" OnClick="btnverify_Click" />
                    <asp:Label ID="lbloldpass" runat="server" ForeColor="Red" />
                    <asp:Panel ID="Panel1" runat="server">
                        <asp:Label ID="lblnwpass" runat="server" Text="New password:" /> <asp:TextBox ID="txtnewpass" runat="server" TextMode="Password" /><br />
                        <asp:Label ID="lblnwpass2" runat="server" Text="Confirm password:" /> <asp:TextBox ID="txtcnfmpass" runat="server" TextMode="Password" /><br />
                        <asp:Button ID="btnsvpass" runat="server" Text="Save password" OnClick="btnsvpass_Click" />
                        <asp:Label ID="lblsvpass" runat="server" />
                    </asp:Panel>
                </asp:View>
                <asp:View ID="vcon" runat="server">
                    <asp:Label ID="lblnodata" runat="server" />
                    <asp:FormView ID="FormView1" runat="server" AllowPaging="true" OnPageIndexChanging="FormView1_PageIndexChanging">
                        <ItemTemplate>
                            Work no: <%# Eval("con_id") %><br />
                            Name: <%# Eval("con_name") %><br />
                            Address: <%# Eval("con_add") %><br />
                            Date: <%# Eval("con_date") %>
                        </ItemTemplate>
                    </asp:FormView>
                </asp:View>
                <asp:View ID="vcmp" runat="server">
                    <asp:Label ID="lblnodata1" runat="server" />
                    <asp:FormView ID="FormView2" runat="server" AllowPaging="true" OnPageIndexChanging="FormView2_PageIndexChanging">
                        <ItemTemplate>
                            Complaint no: <%# Eval("cmp_id") %><br />
                            Subject: <%# Eval("cmp_name") %><br />
                            Detail: <%# Eval("cmp_detail") %><br />
                            Date: <%# Eval("cmp_date") %>
                        </ItemTemplate>
                    </asp:FormView>
                </asp:View>
            </asp:MultiView>
        </ContentTemplate>
    </asp:UpdatePanel>
</form>
</body>
</html>
