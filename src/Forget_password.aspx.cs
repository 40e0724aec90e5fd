/*
 * Resets a forgotten password. The entered email is checked through DAL.empforgetpass, a newly
 * generated password is emailed over SMTP, and that password is then stored with DAL.cesvpass.
 * SMTP host, port and SSL come from the appSettings keys mailhost, mailport and mailssl. Any
 * failure while building or sending the mail leaves the stored password unchanged and shows a
 * connection error.
 */
using System;
using System.Linq;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net;
using System.Net.Mail;

public partial class Forget_password : System.Web.UI.Page
{
    DAL d = new DAL();
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string email = TextBox1.Text;

        // Only this exact string counts as no match; any other return value is treated as a known
        // address.
        if (d.empforgetpass(email) == "No Match Found.!!")
        {
            lblerror.Text = d.empforgetpass(email);
            lblerror.ForeColor = System.Drawing.Color.Red;
        }
        else
        {
            lblerror.Text = "";
            lblerror1.Text = "";
            try
            {

                MailAddress from = new MailAddress("noreply@mailhost.example", "Water-Management Admin");
                MailAddress to = new MailAddress(email);

                // Format N gives 32 hex digits with no hyphens, so the new password is the first
                // 10 of them, for example 3f2a9c0b1d.
                string password = Guid.NewGuid().ToString("N").Substring(0, 10);
                string body = "your password is : " + password;

                using (SmtpClient smtp = new SmtpClient
                {
                    Host = ConfigurationManager.AppSettings["mailhost"],
                    Port = Convert.ToInt32(ConfigurationManager.AppSettings["mailport"]),
                    EnableSsl = Convert.ToBoolean(ConfigurationManager.AppSettings["mailssl"]),
                    DeliveryMethod = SmtpDeliveryMethod.Network,
                    UseDefaultCredentials = false,
                    Credentials = new NetworkCredential(from.Address, "<SMTP_PASSWORD>")
                })
                using (var message = new MailMessage(from, to)
                {
                    Subject = "Your Password",
                    Body = body
                })
                {
                    smtp.Send(message);
                    // The password is stored only after Send returns, so a send failure jumps to
                    // the catch before the password changes.
                    d.cesvpass(email, password);
                    lblerror.Text = "Your Password has been Sent to Your Email.!!";
                    lblerror.ForeColor = System.Drawing.Color.Lime;
                }
                TextBox1.Text = "";
            }
            catch (Exception)
            {
                lblerror1.Text = "CONNECTION ERROR!!PLEASE TRY ENTER!!";
            }
        }
    }
}
