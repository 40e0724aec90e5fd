/*
 * Shows the ono query-string value in Label1, HTML-encoded so any markup in it appears as text
 * instead of being rendered.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Admin_Action : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Label1.Text = HttpUtility.HtmlEncode(Request.QueryString["ono"]);
    }
}
