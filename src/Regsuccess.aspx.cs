/*
 * Shows a registration success message or an error message, depending on whether the temp query
 * value is yes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Regsuccess : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A missing temp parameter makes ToString throw on null; the catch writes the message
            // and redirects to Home.aspx relative to this page's folder.
            if (Request.QueryString["temp"].ToString() == "yes")
            {
                lblreg.Text = "You Have Succesfully Registered!!" +
                          "You Can Check Your Email For Your Login Details!!";
            lblreg.ForeColor = System.Drawing.Color.Green;
        }
        else
        {
            lblreg.Text = "Connection Error!!\n\nPlease Try Later!!";
            lblreg.ForeColor = System.Drawing.Color.Red;
        }
    }
    catch (Exception ex)
    {
        Response.Write(ex.Message);
        Response.Redirect("City Employee/Home.aspx");
    }
    }
}
