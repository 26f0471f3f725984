// Stand-in for the game's login server, the PHP pages behind http://localhost/sqlconnect/: it keeps the users in
// memory while it runs and answers as the pages do, "0" or an error text.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public static class Server
{
    static readonly Dictionary<string, NameValueCollection> users = new Dictionary<string, NameValueCollection>();

    public static void Main()
    {
        Start();
        Console.WriteLine("listening on http://localhost/sqlconnect/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start()
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://localhost/sqlconnect/");
        listener.Start();
        new Thread(() => Serve(listener)) { IsBackground = true }.Start();
        return listener;
    }

    static void Serve(HttpListener listener)
    {
        while (listener.IsListening)
        {
            var context = listener.GetContext();
            var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
            var page = context.Request.Url.AbsolutePath;
            var answer = Answer(page.Substring(page.LastIndexOf('/') + 1), form);
            Console.WriteLine(context.Request.HttpMethod + " " + page + " " + form + " -> " + (answer ?? "404"));
            context.Response.StatusCode = answer == null ? 404 : 200;
            var bytes = Encoding.UTF8.GetBytes(answer ?? "not found");
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    static string Answer(string page, NameValueCollection form)
    {
        var uname = form["uname"] ?? "";
        lock (users)
        {
            switch (page)
            {
                case "checkuname.php":
                    return users.ContainsKey(uname) ? "3: Name already exists" : "0";
                case "register.php":
                    if (uname == "")
                        return "2: No user name";
                    if (users.ContainsKey(uname))
                        return "3: Name already exists";
                    users[uname] = form;
                    return "0";
                case "login.php":
                    return users.ContainsKey(uname) ? "0" : "5: No such user";
                default:
                    return null;
            }
        }
    }
}
