using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

// Drives the served pages as a browser does: it keeps the cookies, follows no redirect by itself,
// and posts back the form it was given, hidden fields included.
public class Browser
{
    static readonly Uri Root = new Uri(Environment.GetEnvironmentVariable("PAGE_URL") ?? "http://localhost:8080/VC_InvestigationEntry.aspx");
    readonly CookieContainer cookies = new CookieContainer();
    Uri url;
    public string Html;
    public string Location;

    public void Get(string page)
    {
        Send(new Uri(Root, page), null);
    }

    // The form of the last page as a browser would post it, before anything is clicked.
    public Form Form()
    {
        return new Form(Html);
    }

    public void Post(Form form)
    {
        StringBuilder body = new StringBuilder();
        foreach (KeyValuePair<string, string> field in form.Fields)
            body.Append(body.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(field.Key)).Append('=').Append(HttpUtility.UrlEncode(field.Value));
        Send(url, body.ToString());
    }

    void Send(Uri target, string body)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(target);
        request.CookieContainer = cookies;
        request.AllowAutoRedirect = false;
        if (body != null)
        {
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            byte[] data = Encoding.UTF8.GetBytes(body);
            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);
        }
        using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
        {
            url = target;
            Html = reader.ReadToEnd();
            Location = response.Headers["Location"];
        }
    }
}

public class Form
{
    public readonly List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();
    readonly string html;

    public Form(string html)
    {
        this.html = html;
        foreach (Match tag in Regex.Matches(html, "<input [^>]*>"))
        {
            string type = Attribute(tag.Value, "type"), name = Attribute(tag.Value, "name");
            if (type == "hidden" || type == "text")
                Set(name, Attribute(tag.Value, "value") ?? "");
            else if (type == "checkbox" && tag.Value.Contains("checked=\"checked\""))
                Fields.Add(new KeyValuePair<string, string>(name, Attribute(tag.Value, "value") ?? "on"));
        }
        // A browser drops the one line break that follows <textarea>.
        foreach (Match area in Regex.Matches(html, "<textarea [^>]*>([^<]*)</textarea>"))
            Set(Attribute(area.Value, "name"), Regex.Replace(HttpUtility.HtmlDecode(area.Groups[1].Value), "^\r?\n", ""));
        foreach (Match select in Regex.Matches(html, "<select [^>]*>(.*?)</select>", RegexOptions.Singleline))
            foreach (Match option in Regex.Matches(select.Groups[1].Value, "<option [^>]*selected=\"selected\"[^>]*>"))
                Fields.Add(new KeyValuePair<string, string>(Attribute(select.Value, "name"), Attribute(option.Value, "value")));
    }

    static string Attribute(string tag, string name)
    {
        Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
        return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    public Form Set(string name, string value)
    {
        Fields.RemoveAll(f => f.Key == name);
        Fields.Add(new KeyValuePair<string, string>(name, value));
        return this;
    }

    // Ticks or clears the box whose label is text in the CheckBoxList list.
    public Form Tick(string list, string text, bool on)
    {
        string id = Regex.Match(html, "<label for=\"(" + list + "_\\d+)\">" + Regex.Escape(text) + "</label>").Groups[1].Value;
        string input = Regex.Match(html, "<input [^>]*id=\"" + id + "\"[^>]*>").Value;
        string name = Attribute(input, "name");
        if (on)
            return Set(name, Attribute(input, "value") ?? "on");
        Fields.RemoveAll(f => f.Key == name);
        return this;
    }

    // Selects an option of the ListBox list; a browser posts one field for each selected option.
    public Form Select(string list, string value)
    {
        Fields.Add(new KeyValuePair<string, string>(list, value));
        return this;
    }

    // An image button posts its click position as name.x and name.y.
    public Form Click(string button)
    {
        Fields.Add(new KeyValuePair<string, string>(button + ".x", "5"));
        Fields.Add(new KeyValuePair<string, string>(button + ".y", "5"));
        return this;
    }
}
