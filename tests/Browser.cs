/*
 * Test helper that sends HTTP requests to the site under test at SITE_URL, or to a local port when
 * that is unset. Get and Post both go through Send. Send records the final URL after redirects and
 * the returned HTML, and fails the test on a non-success status. Post, Click, Text and Value then
 * read that stored HTML with regular expressions, so each call works on the page returned by the
 * call before it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

// Drives the running site as a browser does: keeps the session cookie and posts back the last form's fields.
public class Browser
{
    static readonly string site = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080";
    /// <summary>
    /// The cookie container keeps the ASP.NET session cookie between requests, so a sign-in holds
    /// for later calls on the same Browser.
    /// </summary>
    readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    public string Html { get; private set; }
    public Uri Url { get; private set; }

    public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, new Uri(new Uri(site), path)));

    // Posts the form with its current values, overridden by fields; a LinkButton is ("__EVENTTARGET", id).
    public string Post(Dictionary<string, string> fields, string fileName = null, byte[] file = null)
    {
        // Empty event fields make a normal button post, unless fields sets __EVENTTARGET to a
        // control.
        var values = new Dictionary<string, string> { ["__EVENTTARGET"] = "", ["__EVENTARGUMENT"] = "" };
        foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
        {
            string name = Attr(m.Value, "name"), type = Attr(m.Value, "type");
            // Only text and hidden inputs are carried over, and these include the view-state
            // fields. Password boxes and buttons are left out, so a button counts as pressed only
            // when it is named in fields.
            if (name != null && (type == "text" || type == "hidden")) values[name] = Attr(m.Value, "value") ?? "";
        }
        foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            values[m.Groups[1].Value] = Attr(Regex.Match(m.Groups[2].Value, "<option selected=\"selected\"[^>]*>").Value, "value");
        foreach (var f in fields) values[f.Key] = f.Value;
        var content = new MultipartFormDataContent();
        foreach (var v in values) content.Add(new StringContent(v.Value ?? ""), v.Key);
        // The upload is always posted under the field name fupropic.
        if (file != null) content.Add(new ByteArrayContent(file), "fupropic", fileName);
        // The action is resolved against Url, the page's address after any redirect.
        string action = WebUtility.HtmlDecode(Attr(Regex.Match(Html, "<form[^>]*>").Value, "action"));
        return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = content });
    }

    public string Click(string id) => Post(new Dictionary<string, string> { ["__EVENTTARGET"] = id });

    // The text of the element with that id.
    public string Text(string id)
    {
        // Only text up to the first tag is captured, so an element whose content begins with
        // markup yields an empty string.
        Match m = Regex.Match(Html, "id=\"" + id + "\"[^>]*>([^<]*)<");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value).Trim() : null;
    }

    // The value of the text box with that name.
    public string Value(string name) => Attr(Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value, "value") ?? "";

    static string Attr(string tag, string name)
    {
        // Requiring whitespace before the name keeps, for example, "name" from matching inside
        // "data-name".
        Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    string Send(HttpRequestMessage request)
    {
        HttpResponseMessage response = client.Send(request);
        // RequestUri here is the address after any redirects, which is how tests see where a post
        // landed.
        Url = response.RequestMessage.RequestUri;
        Html = response.Content.ReadAsStringAsync().Result;
        // The page HTML is the assertion message, so a failing status shows the server's error
        // page.
        Assert.True(response.IsSuccessStatusCode, Html);
        return Html;
    }
}
