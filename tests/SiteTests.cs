/*
 * End-to-end xUnit tests that drive the running site through Browser and check what its pages
 * show. Most tests first sign in through the employee login form, using the master-page-qualified
 * field names, and then move between profile tabs by clicking link ids. Several tests write to the
 * database, changing names, city, pictures and passwords. They therefore assume seeded employees
 * with known credentials. The mail test also needs MAILDIR to point at a maildir the site delivers
 * to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class SiteTests
{
    /// <summary>
    /// Reads the site's default picture from the source tree, four levels above the test output
    /// folder, for use as a valid image upload.
    /// </summary>
    static readonly byte[] png = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "../../../../src/images/default.png"));

    /// <summary>
    /// Returns the Browser whether or not sign-in worked. Callers tell the two apart by Url:
    /// success ends at Profile.aspx, and failure stays on CeLogin.aspx.
    /// </summary>
    static Browser SignIn(string email, string pass)
    {
        var b = new Browser();
        b.Get("City%20Employee/CeLogin.aspx");
        // Naming btnlogin among the posted fields is what raises the button's click, because Post
        // sends no button otherwise.
        b.Post(new Dictionary<string, string>
        {
            ["ctl00$ContentPlaceHolder1$txtemail"] = email,
            ["ctl00$ContentPlaceHolder1$txtpass"] = pass,
            ["ctl00$ContentPlaceHolder1$btnlogin"] = "Sign in",
        });
        return b;
    }

    [Fact]
    public void Regsuccess_shows_the_result_or_sends_home()
    {
        var b = new Browser();
        // temp picks the result: yes gives green success text, no gives red error text, and no
        // parameter at all redirects to the employee home page.
        b.Get("Regsuccess.aspx?temp=yes");
        Assert.StartsWith("You Have Succesfully Registered!!", b.Text("ctl00_ContentPlaceHolder1_lblreg"));
        Assert.Contains("color:Green", b.Html);
        b.Get("Regsuccess.aspx?temp=no");
        Assert.StartsWith("Connection Error!!", b.Text("ctl00_ContentPlaceHolder1_lblreg"));
        Assert.Contains("color:Red", b.Html);
        b.Get("Regsuccess.aspx");
        Assert.EndsWith("/City%20Employee/Home.aspx", b.Url.AbsoluteUri);
    }

    [Fact]
    public void Action_shows_the_order_number()
    {
        var b = new Browser();
        b.Get("Admin/Action.aspx?ono=1042");
        Assert.Equal("1042", b.Text("ctl00_ContentPlaceHolder1_Label1"));
        // %3C and %3E are < and >, and the assertion checks that they come back HTML-encoded
        // inside the label.
        b.Get("Admin/Action.aspx?ono=%3C1042%3E");
        Assert.Contains(">&lt;1042&gt;</span>", b.Html);
    }

    [Fact]
    public void Profile_needs_sign_in_and_shows_the_employee()
    {
        var b = new Browser();
        b.Get("City%20Employee/Profile.aspx");
        // Without a session, the profile page redirects to the login page.
        Assert.EndsWith("/CeLogin.aspx", b.Url.AbsolutePath);
        b = SignIn("ravi@city.example", "wrong");
        Assert.Equal("INVALID EMAIL OR PASSWORD.!!", b.Text("ctl00_ContentPlaceHolder1_lblmsg"));
        b = SignIn("ravi@city.example", "ravi123");
        Assert.EndsWith("/Profile.aspx", b.Url.AbsolutePath);
        // Every id is read from the one page loaded after sign-in, and each is paired with its
        // expected value by position.
        var shown = new[] { "lblfnm", "lbllnm", "lblunm", "lblage", "lbldoj", "lblemail", "lblmob", "lblpin", "lblcity" }.Select(b.Text);
        Assert.Equal(new[] { "Ravi", "Patil", "ravip", "34", "2019-06-01", "ravi@city.example", "9876543210", "411001", "Nashik" }, shown);
        // The address is in a text box, so it is read with Value rather than Text.
        Assert.Equal("12 MG Road", b.Value("txtloc"));
        Assert.Contains("images/default.png", b.Html);
    }

    [Fact]
    public void Edit_profile_saves_and_cancel_brings_back_the_stored_values()
    {
        var b = SignIn("sita@city.example", "sita123");
        // lnk2 opens the edit view, where the stored city appears as the selected dropdown option.
        b.Click("lnk2");
        Assert.Equal("Sita", b.Value("txtfnm"));
        Assert.Contains("<option selected=\"selected\" value=\"3\">Nagpur</option>", b.Html);
        // Setting ddluserct to 1 changes the city, and the lnk1 view then shows that city's name.
        b.Post(new Dictionary<string, string> { ["txtfnm"] = "Sunita", ["txtlnm"] = "Rao", ["txtage"] = "30", ["ddluserct"] = "1", ["btnupdt"] = "Update" });
        b.Click("lnk1");
        Assert.Equal(new[] { "Sunita", "Rao", "30", "Pune" }, new[] { "lblfnm", "lbllnm", "lblage", "lblcity" }.Select(b.Text));
        b.Click("lnk2");
        // Cancel discards the typed name and reloads the stored values, which shows that the
        // earlier update was saved.
        b.Post(new Dictionary<string, string> { ["txtfnm"] = "Other", ["btncncl"] = "Cancel" });
        Assert.Equal("Sunita", b.Value("txtfnm"));
        Assert.Contains("<option selected=\"selected\" value=\"1\">Pune</option>", b.Html);
    }

    [Fact]
    public void Picture_is_tried_refused_saved_and_cancelled()
    {
        var b = SignIn("sita@city.example", "sita123");
        b.Click("lnk2");
        b.Post(new Dictionary<string, string> { ["btnimgtry"] = "Try" });
        Assert.Equal("please upload the image first.!", b.Text("lblerr"));
        // A .png name is not enough: bytes that are not an image get the invalid-file message.
        b.Post(new Dictionary<string, string> { ["btnimgtry"] = "Try" }, "fake.png", "not a picture"u8.ToArray());
        Assert.Equal("please upload a valid image file.!", b.Text("lblerr"));
        b.Post(new Dictionary<string, string> { ["btnimgtry"] = "Try" }, "me.png", png);
        // A tried picture is stored under a name of 32 hex digits, and the page shows that path as
        // a preview.
        string tried = System.Text.RegularExpressions.Regex.Match(b.Html, "images/[0-9a-f]{32}\\.png").Value;
        Assert.NotEmpty(tried);
        // Cancel after a try brings the default picture back into view.
        b.Post(new Dictionary<string, string> { ["btnimgcncl"] = "Cancel" });
        Assert.Contains("images/default.png", b.Html);
        // Save takes the upload directly, without a try first.
        b.Post(new Dictionary<string, string> { ["btnimgsave"] = "Save" }, "me.png", png);
        Assert.Equal("Image Saved!!", b.Text("lblerr"));
        string saved = System.Text.RegularExpressions.Regex.Match(b.Html, "images/[0-9a-f]{32}\\.png").Value;
        b.Click("lnk1");
        Assert.Contains(saved, b.Html);
        // A fresh Browser with no session fetches the saved path; Send fails the test if the file
        // is not served.
        new Browser().Get(saved);
    }

    [Fact]
    public void Password_is_checked_and_changed()
    {
        var b = SignIn("amol@city.example", "amol123");
        // lnk3 opens the password tab, where the new-password boxes appear only after the old
        // password is verified.
        b.Click("lnk3");
        b.Post(new Dictionary<string, string> { ["txtoldpass"] = "wrong", ["btnverify"] = "Verify" });
        Assert.Equal("RE-ENTER YOUR PASSWORD.!", b.Text("lbloldpass"));
        Assert.DoesNotContain("txtnewpass", b.Html);
        b.Post(new Dictionary<string, string> { ["txtoldpass"] = "amol123", ["btnverify"] = "Verify" });
        Assert.Contains("txtnewpass", b.Html);
        b.Post(new Dictionary<string, string> { ["txtnewpass"] = "amol456", ["txtcnfmpass"] = "amol456", ["btnsvpass"] = "Save password" });
        Assert.Equal("PASSWORD CHANGED SUCCESSFULLY.!!", b.Text("lbloldpass"));
        // After the change, the old password fails and the new one works. Each SignIn uses its own
        // Browser, so the sessions do not mix.
        Assert.EndsWith("/CeLogin.aspx", SignIn("amol@city.example", "amol123").Url.AbsolutePath);
        Assert.EndsWith("/Profile.aspx", SignIn("amol@city.example", "amol456").Url.AbsolutePath);
    }

    [Fact]
    public void Works_and_complaints_of_the_pin_code_page_one_at_a_time()
    {
        var b = SignIn("ravi@city.example", "ravi123");
        b.Click("lnk4");
        Assert.Contains("Anil Kale", b.Html);
        // Posts the FormView's pager event directly to move to page 2, where the first record no
        // longer shows.
        b.Post(new Dictionary<string, string> { ["__EVENTTARGET"] = "FormView1", ["__EVENTARGUMENT"] = "Page$2" });
        Assert.Contains("Meena Shah", b.Html);
        Assert.DoesNotContain("Anil Kale", b.Html);
        b.Click("lnk5");
        Assert.Contains("Low pressure", b.Html);
        b.Post(new Dictionary<string, string> { ["__EVENTTARGET"] = "FormView2", ["__EVENTARGUMENT"] = "Page$2" });
        Assert.Contains("Pipe leak", b.Html);
        Assert.DoesNotContain("Low pressure", b.Html);

        // This employee sees no rows on either tab, so each tab shows its empty-data message.
        b = SignIn("sita@city.example", "sita123");
        b.Click("lnk4");
        Assert.Equal("THERE HAS NO WORK BEEN ASSIGNED YET.!!", b.Text("lblnodata"));
        b.Click("lnk5");
        Assert.Equal("THERE HAS NO WORK BEEN ASSIGNED YET.!!", b.Text("lblnodata1"));
    }

    [Fact]
    public void Sign_out_ends_the_session()
    {
        var b = SignIn("ravi@city.example", "ravi123");
        // lnk6 signs out and lands on the login page. A later profile request also redirects
        // there, which shows the session was cleared.
        b.Click("lnk6");
        Assert.EndsWith("/CeLogin.aspx", b.Url.AbsolutePath);
        b.Get("City%20Employee/Profile.aspx");
        Assert.EndsWith("/CeLogin.aspx", b.Url.AbsolutePath);
    }

    [Fact]
    public void A_new_password_is_mailed_to_a_known_email_only()
    {
        // If MAILDIR is unset, GetEnvironmentVariable returns null and Path.Combine throws,
        // failing the test.
        string maildir = Path.Combine(Environment.GetEnvironmentVariable("MAILDIR"), "new");
        // Lists the delivered mail files, so that a new message can be found by comparing
        // snapshots.
        Func<string[]> mails = () => Directory.Exists(maildir) ? Directory.GetFiles(maildir) : new string[0];
        var b = new Browser();
        b.Get("Forget_password.aspx");
        var before = mails();
        b.Post(new Dictionary<string, string> { ["TextBox1"] = "nobody@city.example", ["Button1"] = "Send my password" });
        Assert.Equal("No Match Found.!!", b.Text("lblerror"));
        Assert.Contains("color:Red", b.Html);
        // An unknown email sends nothing, so the file list is unchanged.
        Assert.Equal(before, mails());
        b.Post(new Dictionary<string, string> { ["TextBox1"] = "ravi@city.example", ["Button1"] = "Send my password" });
        Assert.Equal("Your Password has been Sent to Your Email.!!", b.Text("lblerror"));
        Assert.Contains("color:Lime", b.Html);
        Assert.Equal("", b.Value("TextBox1"));
        // Single requires exactly one new file since the snapshot.
        string mail = File.ReadAllText(mails().Except(before).Single());
        Assert.Contains("To: ravi@city.example", mail);
        Assert.Contains("Subject: Your Password", mail);
        // The mailed password is read from the body. It differs from the old one, and the old one
        // stops working.
        string mailed = System.Text.RegularExpressions.Regex.Match(mail, "your password is : (\\w+)").Groups[1].Value;
        Assert.NotEqual("ravi123", mailed);
        Assert.EndsWith("/CeLogin.aspx", SignIn("ravi@city.example", "ravi123").Url.AbsolutePath);
        // Signing in with the mailed password and changing it back restores the seeded password
        // that other tests sign in with.
        b = SignIn("ravi@city.example", mailed);
        b.Click("lnk3");
        b.Post(new Dictionary<string, string> { ["txtoldpass"] = mailed, ["btnverify"] = "Verify" });
        b.Post(new Dictionary<string, string> { ["txtnewpass"] = "ravi123", ["txtcnfmpass"] = "ravi123", ["btnsvpass"] = "Save password" });
        Assert.Equal("PASSWORD CHANGED SUCCESSFULLY.!!", b.Text("lbloldpass"));
    }
}
