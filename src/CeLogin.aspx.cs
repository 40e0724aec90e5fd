/*
 * Signs a city employee in: the button handler asks DAL whether the email and password match a
 * stored row. On a match it puts the email in session key user1 and redirects to the profile page;
 * otherwise it shows a red error.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class City_Employee_CeLogin : System.Web.UI.Page
{
    DAL d = new DAL();
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void btnlogin_Click(object sender, EventArgs e)
    {
        // Only the exact text cecmppass returns for a positive count signs the user in; any other
        // result counts as a failed sign-in.
        if (d.cecmppass(txtemail.Text, txtpass.Text) == "PASSWORD MATCHED")
        {
            Session["user1"] = txtemail.Text;
            Response.Redirect("~/City Employee/Profile.aspx");
        }
        else
        {
            lblmsg.Text = "INVALID EMAIL OR PASSWORD.!!";
            lblmsg.ForeColor = System.Drawing.Color.Red;
        }
    }
}
