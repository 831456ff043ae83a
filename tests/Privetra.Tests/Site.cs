using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Xunit;

namespace Privetra.Tests;

/// <summary>A copy of web/ with a fresh database, served by start.sh on a free port.</summary>
public sealed class Site : IDisposable
{
    public readonly string Root;
    public readonly string BaseUrl;
    private readonly Process server;

    public Site()
    {
        var repo = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "Privetra.csproj"))) repo = Path.GetDirectoryName(repo);
        Root = Path.Combine(Path.GetTempPath(), "privetra-test-" + Guid.NewGuid().ToString("N"));
        Copy(Path.Combine(repo, "web"), Root);
        File.Delete(Path.Combine(Root, "App_Data", "xk.db"));
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        BaseUrl = "http://127.0.0.1:" + port + "/";
        server = Process.Start(new ProcessStartInfo(Path.Combine(repo, "start.sh"), port + " " + Root) { RedirectStandardOutput = true, RedirectStandardError = true });
        using var client = new HttpClient();
        for (int i = 0; i < 240; i++)
        {
            try { if (client.GetAsync(BaseUrl + "Default.aspx").Result.IsSuccessStatusCode) return; } catch (Exception) { }
            Thread.Sleep(500);
        }
        throw new Exception("site did not start: " + server.StandardError.ReadToEnd());
    }

    private static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (var d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
    }

    public Browser Browser() => new Browser(BaseUrl);

    /// <summary>A visitor logged in to the admin area through manager/Login.aspx.</summary>
    public Browser Admin(string name = "admin", string pass = "admin888")
    {
        var b = Browser();
        b.PostForm("manager/Login.aspx", ("name", name), ("pass", pass));
        return b;
    }

    /// <summary>Runs SQL on the test copy's database with sqlite3 and returns its output.</summary>
    public string Sql(string sql)
    {
        var p = Process.Start(new ProcessStartInfo("sqlite3", "\"" + Path.Combine(Root, "App_Data", "xk.db") + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true });
        p.StandardInput.Write(sql);
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd().Trim();
        p.WaitForExit();
        return output;
    }

    public void Dispose()
    {
        Process.Start("pkill", "-TERM -P " + server.Id)?.WaitForExit();
        server.Kill(true);
        Directory.Delete(Root, true);
    }
}

/// <summary>One visitor: keeps cookies and posts Web Forms pages back; speaks GB2312 as the site does.</summary>
public sealed class Browser
{
    public static readonly Encoding Gb;
    static Browser()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Gb = Encoding.GetEncoding("GB2312");
    }

    private readonly HttpClient client;
    public string Html = "";
    public string Url = "";
    public HttpStatusCode Status;

    public Browser(string baseUrl)
    {
        client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(baseUrl) };
    }

    /// <summary>Non-ASCII text in the url is sent GB2312-encoded, as a browser sends a link of a GB2312 page.</summary>
    public string Get(string url) =>
        Read(client.GetAsync(Regex.Replace(url, "[^\\x00-\\x7F]+", m => HttpUtility.UrlEncode(m.Value, Gb))).Result);

    /// <summary>Posts a plain form (no Web Forms fields) to the url.</summary>
    public string PostForm(string url, params (string, string)[] fields)
    {
        var form = new Dictionary<string, string>();
        foreach (var (k, v) in fields) form[k] = v;
        return Read(client.PostAsync(url, Form(form)).Result);
    }

    /// <summary>The form GB2312-encoded, with no charset named (the site then reads it as GB2312).</summary>
    private static ByteArrayContent Form(Dictionary<string, string> form)
    {
        var content = new ByteArrayContent(Encoding.ASCII.GetBytes(string.Join("&", form.Select(f => HttpUtility.UrlEncode(f.Key, Gb) + "=" + HttpUtility.UrlEncode(f.Value, Gb)))));
        content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
        return content;
    }

    /// <summary>The body as text: UTF-8 after a byte-order mark (script files), else GB2312.</summary>
    private string Read(HttpResponseMessage response)
    {
        Url = response.RequestMessage.RequestUri.ToString();
        Status = response.StatusCode;
        var body = response.Content.ReadAsByteArrayAsync().Result;
        return Html = body.Length > 2 && body[0] == 0xEF && body[1] == 0xBB && body[2] == 0xBF ? Encoding.UTF8.GetString(body, 3, body.Length - 3) : Gb.GetString(body);
    }

    /// <summary>Posts the current page's form back with its hidden fields, the given fields and
    /// the button (a name, or "$target" for a LinkButton or an AutoPostBack control).</summary>
    public string Post(string button, params (string, string)[] fields)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
        {
            string name = Attr(m.Value, "name"), type = Attr(m.Value, "type") ?? "text";
            if (name == null || type == "submit" || type == "button" || type == "image") continue;
            if ((type == "radio" || type == "checkbox") && !m.Value.Contains("checked")) continue;
            form[name] = WebUtility.HtmlDecode(Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : ""));
        }
        foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            var option = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*>");
            if (!option.Success) option = Regex.Match(m.Groups[2].Value, "<option[^>]*>");
            if (option.Success) form[m.Groups[1].Value] = WebUtility.HtmlDecode(Attr(option.Value, "value") ?? "");
        }
        foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        foreach (var (k, v) in fields) form[k] = v;
        if (button.StartsWith("$")) form["__EVENTTARGET"] = button.Substring(1);
        else form[button] = "x";
        string action = Attr(Regex.Match(Html, "<form[^>]*>").Value, "action") ?? "";
        var target = new Uri(new Uri(Url), WebUtility.HtmlDecode(action));
        return Read(client.PostAsync(target, Form(form)).Result);
    }

    /// <summary>The postback target ("$" + id) of the LinkButton <paramref name="button"/> in the
    /// grid row of the current page that holds <paramref name="rowText"/>.</summary>
    public string RowTarget(string rowText, string button)
    {
        foreach (Match row in Regex.Matches(Html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
        {
            var m = Regex.Match(row.Value, "__doPostBack\\(&#39;([^&]*\\$" + button + ")&#39;");
            if (row.Value.Contains(rowText) && m.Success) return "$" + m.Groups[1].Value;
        }
        throw new Exception(button + " of " + rowText + " not found");
    }

    private static string Attr(string tag, string name)
    {
        var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
        return m.Success ? m.Groups[1].Value : null;
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }
