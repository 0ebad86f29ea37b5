// Stand-in for the game's web services, run on 127.0.0.1: a GET gets the Date header the daily present reads; a POST of the
// delivery request (form field "data", encrypted) is read with the game's Decrypt, handed in by whoever starts the server, and
// answered from deliveries.txt by the path asked: "*" or "#..." as written, else the items as the encrypted {"Items":[...]}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class LocalServer : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    private readonly Func<string, string> encrypt;
    private readonly Func<string, string> decrypt;
    private readonly Dictionary<string, string> replies = new Dictionary<string, string>();

    public LocalServer(Func<string, string> encrypt, Func<string, string> decrypt)
    {
        this.encrypt = encrypt;
        this.decrypt = decrypt;
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Server", "deliveries.txt")))
        {
            string[] fields = line.Split('\t');
            if (fields.Length == 2)
                replies[fields[0]] = fields[1];
        }
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        listener.Prefixes.Add(Address);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    // The server's root, "http://127.0.0.1:<port>/".
    public string Address { get; }

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            byte[] body = Encoding.UTF8.GetBytes(context.Request.HttpMethod == "POST" ? Deliver(context.Request) : "ok");
            context.Response.Headers["Date"] = DateTime.UtcNow.ToString("r");
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    private string Deliver(HttpListenerRequest request)
    {
        string data = "";
        foreach (string field in new StreamReader(request.InputStream).ReadToEnd().Split('&'))
        {
            if (field.StartsWith("data="))
                data = WebUtility.UrlDecode(field.Substring(5));
        }
        string path = request.Url.AbsolutePath.Trim('/');
        Console.WriteLine("[Server] " + path + " " + decrypt(data));
        string reply;
        if (!replies.TryGetValue(path, out reply))
            reply = "*";
        if (reply.StartsWith("*") || reply.StartsWith("#"))
            return reply;
        return encrypt("{\"Items\":[\"" + reply.Replace(",", "\",\"") + "\"]}");
    }

    public void Dispose()
    {
        listener.Close();
    }
}
