/*
 * Shows and edits the profile of the user whose email is in Session["user1"], switching between
 * the views of the mvuser MultiView. Almost every handler re-reads the profile through
 * DAL.Ceprofile with that email and uses row 0. The edit view stores the row's reg_id in ViewState
 * under id, and the picture-save and update handlers read it on later postbacks. Assigned work is
 * looked up by the user's reg_pin and bound to FormView1 or FormView2.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Mail;

public partial class City_Employee_Profile : System.Web.UI.Page
{
    /// <summary>
    /// This is a shared scratch table that each handler overwrites with a fresh query result, so
    /// nothing in it carries over between requests.
    /// </summary>
    DataTable dt = new DataTable();
    DAL d = new DAL();
    EMP_REG_BAL rb = new EMP_REG_BAL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.Redirect ends the response here, so the profile lookup below never runs without
        // a session email.
        if (Session["user1"] == null)
        {
            Response.Redirect("~/City Employee/CeLogin.aspx");
        }

        // Page_Load runs on every request, postbacks included, so while the first view is active
        // the labels are refilled before any click handler runs.
        if (mvuser.ActiveViewIndex == 0)
        {

            string email = Session["user1"].ToString();
            dt = d.Ceprofile(email);
            lblfnm.Text = dt.Rows[0]["reg_fname"].ToString();
            lbllnm.Text = dt.Rows[0]["reg_lname"].ToString();
            lblunm.Text = dt.Rows[0]["reg_uname"].ToString();
            lblage.Text = dt.Rows[0]["reg_age"].ToString();
            lbldoj.Text = dt.Rows[0]["reg_date"].ToString();
            lblemail.Text = dt.Rows[0]["reg_email"].ToString();
            lblmob.Text = dt.Rows[0]["reg_cno"].ToString();
            txtloc.Text = dt.Rows[0]["reg_add"].ToString();
            lblpin.Text = dt.Rows[0]["reg_pin"].ToString();
            int cityid = Convert.ToInt32(dt.Rows[0]["reg_cityid"].ToString());
            // The stored city id is turned into a display name through DAL.getuserct.
            lblcity.Text = d.getuserct(cityid);
            imgdefpro.ImageUrl = dt.Rows[0]["reg_img"].ToString();
        }
        // These are hidden on every load, and click handlers run after Page_Load, so a panel or
        // message they show lasts only for that one response.
        Panel1.Visible = false;
        lblerr.Visible = false;
    }
    protected void lnk1_Click(object sender, EventArgs e)
    {
        // Blocks the request thread for two seconds before switching to the first view.
        System.Threading.Thread.Sleep(2000);
        mvuser.ActiveViewIndex = 0;

        string email = Session["user1"].ToString();
        dt = d.Ceprofile(email);
        imgdefpro.ImageUrl = dt.Rows[0]["reg_img"].ToString();
        lblfnm.Text = dt.Rows[0]["reg_fname"].ToString();
        lbllnm.Text = dt.Rows[0]["reg_lname"].ToString();
        lblunm.Text = dt.Rows[0]["reg_uname"].ToString();
        lblage.Text = dt.Rows[0]["reg_age"].ToString();
        lblemail.Text = dt.Rows[0]["reg_email"].ToString();
        lblmob.Text = dt.Rows[0]["reg_cno"].ToString();
        txtloc.Text = dt.Rows[0]["reg_add"].ToString();
        lblpin.Text = dt.Rows[0]["reg_pin"].ToString();
        int cityid = Convert.ToInt32(dt.Rows[0]["reg_cityid"].ToString());
        lblcity.Text = d.getuserct(cityid);

    }
    protected void lnk2_Click(object sender, EventArgs e)
    {
        System.Threading.Thread.Sleep(2000);
        mvuser.ActiveViewIndex = 1;

        string email = Session["user1"].ToString();
        dt = d.Ceprofile(email);
        int id = Convert.ToInt32(dt.Rows[0]["reg_id"].ToString());
        // reg_id is kept in ViewState so later postbacks (picture save, profile update) can
        // identify the row; those handlers fail if this view was never opened.
        this.ViewState.Add("id", id);
        txtfnm.Text = dt.Rows[0]["reg_fname"].ToString();
        txtlnm.Text = dt.Rows[0]["reg_lname"].ToString();
        txtunm.Text = dt.Rows[0]["reg_uname"].ToString();
        txtage.Text = dt.Rows[0]["reg_age"].ToString();
        txtemail.Text = dt.Rows[0]["reg_email"].ToString();
        txtmob.Text = dt.Rows[0]["reg_cno"].ToString();
        txtloc2.Text = dt.Rows[0]["reg_add"].ToString();
        txtpin.Text = dt.Rows[0]["reg_pin"].ToString();
        int cityid = Convert.ToInt32(dt.Rows[0]["reg_cityid"].ToString());
        // The city items are bound first so that SelectedValue can pick the user's current city
        // from among them.
        ddluserct.DataSource = d.ddlcity();
        ddluserct.DataTextField = "cityname";
        ddluserct.DataValueField = "cityid";
        ddluserct.DataBind();
        ddluserct.SelectedValue = cityid.ToString();
        imgpropic.ImageUrl = dt.Rows[0]["reg_img"].ToString();
    }
    /// <summary>
    /// Saves the upload under a new name and previews it in imgpropic without touching the
    /// database; the preview URL then stays in view state until a save or cancel.
    /// </summary>
    protected void btnimgtry_Click(object sender, EventArgs e)
    {

        if (fupropic.HasFile)
        {
            if (!IsImageUpload(fupropic))
            {
                lblerr.Visible = true;
                lblerr.Text = "please upload a valid image file.!";
                return;
            }
            // A random 32-hex-digit name stops uploads from overwriting each other, and only the
            // original extension is kept, so photo.PNG becomes the GUID followed by .PNG.
            string filenm = Guid.NewGuid().ToString("N") + Path.GetExtension(fupropic.FileName);
            String savepath = Server.MapPath("~/images/" + filenm);
            fupropic.SaveAs(savepath);
            imgpropic.ImageUrl = "~/images/" + filenm;
        }
        else
        {
            lblerr.Visible = true;
            lblerr.Text = "please upload the image first.!";
        }
    }
    protected void btnimgsave_Click(object sender, EventArgs e)
    {
        if (fupropic.HasFile)
        {
            if (!IsImageUpload(fupropic))
            {
                lblerr.Visible = true;
                lblerr.Text = "please upload a valid image file.!";
                return;
            }
            // ViewState id exists only after lnk2_Click has run on this page.
            int id = Convert.ToInt32(this.ViewState["id"].ToString());
            string filenm = Guid.NewGuid().ToString("N") + Path.GetExtension(fupropic.FileName);
            String savepath = Server.MapPath("~/images/" + filenm);
            fupropic.SaveAs(savepath);
            imgpropic.ImageUrl = "~/images/" + filenm;
            string pic = "~/images/" + filenm;
            d.savepropicemp(id, pic);
            lblerr.Visible = true;
            lblerr.Text = "Image Saved!!";

        }
        else
        {
            // With no new file, whatever imgpropic currently shows, such as a preview from
            // btnimgtry, is saved as the profile picture.
            int id = Convert.ToInt32(this.ViewState["id"].ToString());
            string path = imgpropic.ImageUrl;
            d.savepropicemp(id, path);
            lblerr.Visible = true;
            lblerr.Text = "Image Saved!!";
        }
    }
    /// <summary>
    /// Accepts an upload only if its bytes decode as an image and its extension is one that the
    /// matching decoder lists; a missing extension or undecodable data returns false.
    /// </summary>
    private static bool IsImageUpload(FileUpload upload)
    {
        string ext = Path.GetExtension(upload.FileName);
        if (string.IsNullOrEmpty(ext))
        {
            return false;
        }
        Stream input = upload.PostedFile.InputStream;
        try
        {
            using (System.Drawing.Image img = System.Drawing.Image.FromStream(input))
            {
                // Finds the decoder whose format matches the decoded image, then compares the
                // extension against its semicolon-separated patterns. For a list such as
                // *.JPG;*.JPEG, trimming spaces and * turns *.JPG into .JPG, which equals .jpg
                // ignoring case, so the check passes. A PNG renamed to .jpg does not pass.
                foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageDecoders())
                {
                    if (codec.FormatID != img.RawFormat.Guid || codec.FilenameExtension == null)
                    {
                        continue;
                    }
                    foreach (string pattern in codec.FilenameExtension.Split(';'))
                    {
                        if (string.Equals(pattern.Trim().TrimStart('*'), ext, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        catch (ArgumentException)
        {
        }
        finally
        {
            // Rewinds the stream the decoder consumed, so later reads of the upload start at its
            // first byte.
            input.Position = 0;
        }
        return false;
    }
    protected void btnimgcncl_Click(object sender, EventArgs e)
    {
        string email = Session["user1"].ToString();
        dt = d.Ceprofile(email);

        // Restores the stored picture and discards any preview from btnimgtry; the previewed file
        // stays on disk.
        imgpropic.ImageUrl = dt.Rows[0]["reg_img"].ToString();
    }
    protected void btnupdt_Click(object sender, EventArgs e)
    {
        // Every field comes from the edit boxes. Convert throws FormatException for non-numeric
        // age, pin or mobile text, and nothing is saved in that case.
        rb.reg_id = Convert.ToInt32(this.ViewState["id"].ToString());
        rb.reg_fname = txtfnm.Text;
        rb.reg_lname = txtlnm.Text;
        rb.reg_age = Convert.ToInt32(txtage.Text);
        rb.reg_uname = txtunm.Text;
        rb.reg_email = txtemail.Text;
        rb.reg_add = txtloc2.Text;
        rb.reg_pin = Convert.ToInt64(txtpin.Text);
        rb.reg_cityid = Convert.ToInt32(ddluserct.SelectedValue);
        rb.reg_cno = Convert.ToInt64(txtmob.Text);
        // The picture is whatever imgpropic shows, so an unsaved preview is committed along with
        // the profile.
        rb.reg_img = imgpropic.ImageUrl;
        d.updtceprofie(rb);
    }
    protected void btncncl_Click(object sender, EventArgs e)
    {
        // Discards edits by reloading every edit box from the stored row, like lnk2_Click but
        // without setting ViewState id again.
        mvuser.ActiveViewIndex = 1;
        string email = Session["user1"].ToString();
        dt = d.Ceprofile(email);
        txtfnm.Text = dt.Rows[0]["reg_fname"].ToString();
        txtlnm.Text = dt.Rows[0]["reg_lname"].ToString();
        txtunm.Text = dt.Rows[0]["reg_uname"].ToString();
        txtage.Text = dt.Rows[0]["reg_age"].ToString();
        txtemail.Text = dt.Rows[0]["reg_email"].ToString();
        txtmob.Text = dt.Rows[0]["reg_cno"].ToString();
        txtloc2.Text = dt.Rows[0]["reg_add"].ToString();
        txtpin.Text = dt.Rows[0]["reg_pin"].ToString();
        int cityid = Convert.ToInt32(dt.Rows[0]["reg_cityid"].ToString());
        ddluserct.DataSource = d.ddlcity();
        ddluserct.DataTextField = "cityname";
        ddluserct.DataValueField = "cityid";
        ddluserct.DataBind();
        ddluserct.SelectedValue = cityid.ToString();
        imgpropic.ImageUrl = dt.Rows[0]["reg_img"].ToString();
    }
    protected void lnk3_Click(object sender, EventArgs e)
    {
        System.Threading.Thread.Sleep(2000);
        mvuser.ActiveViewIndex = 2;
    }
    protected void btnverify_Click(object sender, EventArgs e)
    {
        string email = Session["user1"].ToString();
        string oldpass = txtoldpass.Text;
        // Only the exact string PASSWORD MATCHED reveals Panel1 for entering the new password.
        if (d.cecmppass(email, oldpass) == "PASSWORD MATCHED")
        {
            Panel1.Visible = true;
            lbloldpass.Text = "";
        }
        else
        {
            lbloldpass.Text = "RE-ENTER YOUR PASSWORD.!";
        }
    }
    protected void btnsvpass_Click(object sender, EventArgs e)
    {
        string email = Session["user1"].ToString();
        string newpass = txtnewpass.Text;
        // Shows whatever status text DAL.cesvpass returns; the old password is not checked again
        // on this postback.
        lbloldpass.Text = d.cesvpass(email, newpass);
    }
    protected void lnk4_Click(object sender, EventArgs e)
    {
        System.Threading.Thread.Sleep(2000);
        mvuser.ActiveViewIndex = 3;

        string email = Session["user1"].ToString();
        dt = d.Ceprofile(email);
        // Work is matched by the user's pin code: cecon fills FormView1 here, and cecmp fills
        // FormView2 in lnk5_Click.
        long pin = Convert.ToInt64(dt.Rows[0]["reg_pin"].ToString());
        dt = d.cecon(pin);
        // An empty result shows a message and leaves FormView1 unbound.
        if (dt.Rows.Count == 0)
        {
            lblnodata.Text = "THERE HAS NO WORK BEEN ASSIGNED YET.!!";


        }
        else
        {
            FormView1.DataSource = dt;
            FormView1.DataBind();
        }




    }
    protected void lnk5_Click(object sender, EventArgs e)
    {
        System.Threading.Thread.Sleep(2000);
        mvuser.ActiveViewIndex = 4;

        string email = Session["user1"].ToString();
        dt = d.Ceprofile(email);
        long pin = Convert.ToInt64(dt.Rows[0]["reg_pin"].ToString());
        dt = d.cecmp(pin);
        if (dt.Rows.Count == 0)
        {
            lblnodata1.Text = "THERE HAS NO WORK BEEN ASSIGNED YET.!!";


        }
        else
        {
            FormView2.DataSource = dt;
            FormView2.DataBind();
        }
    }
    protected void FormView1_PageIndexChanging(object sender, FormViewPageEventArgs e)
    {
        // A FormView's data source is not kept across postbacks, so a page change rebinds from a
        // fresh cecon query using the new index.
        FormView1.PageIndex = e.NewPageIndex;

        string email = Session["user1"].ToString();
        dt = d.Ceprofile(email);
        long pin = Convert.ToInt64(dt.Rows[0]["reg_pin"].ToString());


        FormView1.DataSource = d.cecon(pin);
        FormView1.DataBind();
    }
    protected void FormView2_PageIndexChanging(object sender, FormViewPageEventArgs e)
    {
        // Same rebinding as for FormView1, using cecmp for the second list.
        FormView2.PageIndex = e.NewPageIndex;

        string email = Session["user1"].ToString();
        dt = d.Ceprofile(email);
        long pin = Convert.ToInt64(dt.Rows[0]["reg_pin"].ToString());


        FormView2.DataSource = d.cecmp(pin);
        FormView2.DataBind();
    }
    protected void lnk6_Click(object sender, EventArgs e)
    {
        // Abandon discards the session, so Session["user1"] is gone and Page_Load sends any later
        // visit back to the login page.
        Session.Abandon();
        Response.Redirect("~/City Employee/CeLogin.aspx");
    }
}
