// Stand-in for the sign-in service and the online database that InfoManager posts the player record
// to, neither of which can be had here. It listens on 127.0.0.1 at the port given on its command line
// (dotnet run --project stubs/DatabaseServer -- 8787). The password sign-in answers a new idToken for
// any non-empty email and password; any other path stores the posted record under that path and
// answers {"name": new key}, refusing an "auth" that it never issued.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class DatabaseServer
{
    private readonly HttpListener Listener = new HttpListener();
    private readonly HashSet<string> IssuedTokens = new HashSet<string>();
    // The records stored under each path, by key
    public readonly Dictionary<string, Dictionary<string, string>> Records = new Dictionary<string, Dictionary<string, string>>();
    public string Url { get; }

    // Port 0 takes a free one.
    public DatabaseServer(int port)
    {
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Url = "http://127.0.0.1:" + port;
        Listener.Prefixes.Add(Url + "/");
        Listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop() => Listener.Close();

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = Listener.GetContext(); }
            catch (Exception) { return; }
            lock (Records)
            {
                Answer(context);
            }
        }
    }

    private void Answer(HttpListenerContext context)
    {
        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
        string path = context.Request.Url.AbsolutePath;
        string auth = context.Request.QueryString["auth"];
        var reply = new Dictionary<string, string>();
        int status = 200;
        JsonElement json;
        try { json = JsonDocument.Parse(body).RootElement; }
        catch (JsonException) { json = default; }

        if (json.ValueKind != JsonValueKind.Object)
        {
            status = 400;
            reply["error"] = "INVALID_JSON";
        }
        else if (path.EndsWith(":signInWithPassword"))
        {
            if (Text(json, "email") != "" && Text(json, "password") != "")
            {
                string token = Guid.NewGuid().ToString("N");
                IssuedTokens.Add(token);
                reply["email"] = Text(json, "email");
                reply["idToken"] = token;
            }
            else
            {
                status = 400;
                reply["error"] = "INVALID_LOGIN_CREDENTIALS";
            }
        }
        else if (auth != null && !IssuedTokens.Contains(auth))
        {
            status = 401;
            reply["error"] = "Permission denied";
        }
        else
        {
            string key = "-" + Guid.NewGuid().ToString("N");
            if (!Records.ContainsKey(path))
            {
                Records[path] = new Dictionary<string, string>();
            }
            Records[path][key] = body;
            Console.WriteLine("stored " + path + " " + key + ": " + body);
            reply["name"] = key;
        }

        byte[] answer = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
        context.Response.StatusCode = status;
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(answer, 0, answer.Length);
        context.Response.Close();
    }

    private static string Text(JsonElement json, string name) =>
        json.TryGetProperty(name, out JsonElement value) && value.ValueKind == JsonValueKind.String ? value.GetString() : "";

    public static void Main(string[] args)
    {
        var server = new DatabaseServer(int.Parse(args[0]));
        Console.WriteLine("Sign-in and database stand-in listening on " + server.Url);
        Thread.Sleep(Timeout.Infinite);
    }
}
