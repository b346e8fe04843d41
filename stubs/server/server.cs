// Stand-in for the web servers that src/ names (media, licence and admin, reporting), as one small
// server on 127.0.0.1: GET serves files from its folder (videos under data/3.4/, company reports
// under static/), POST stores the uploaded file under uploads/, and the licence and logo endpoints
// (/public/*.php) always refuse: "status:4" for a PIN, "status:3" otherwise, never a licence.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public class server
{
    HttpListener listener = new HttpListener();
    string sRoot;
    public System.Collections.Concurrent.ConcurrentQueue<string> lRequests = new System.Collections.Concurrent.ConcurrentQueue<string>();

    public server(string sFolder, int iPort)
    {
        sRoot = Path.GetFullPath(sFolder);
        listener.Prefixes.Add("http://127.0.0.1:" + iPort + "/");
    }

    public void Start()
    {
        listener.Start();
        new Thread(() => { while (listener.IsListening) try { Serve(listener.GetContext()); } catch (Exception) { } }) { IsBackground = true }.Start();
    }

    public void Stop() { listener.Close(); }

    void Reply(HttpListenerResponse resp, int iStatus, byte[] data)
    {
        resp.StatusCode = iStatus;
        resp.ContentLength64 = data.Length;
        resp.OutputStream.Write(data, 0, data.Length);
        resp.Close();
    }

    void Serve(HttpListenerContext ctx)
    {
        string sPath = ctx.Request.Url.AbsolutePath;
        lRequests.Enqueue(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery);
        Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery);

        if ("POST" == ctx.Request.HttpMethod)
        {
            MemoryStream ms = new MemoryStream();
            ctx.Request.InputStream.CopyTo(ms);
            Directory.CreateDirectory(Path.Combine(sRoot, "uploads"));
            File.WriteAllBytes(Path.Combine(sRoot, "uploads", DateTime.Now.Ticks + ".upload"), FilePart(ms.ToArray(), ctx.Request.ContentType));
            Reply(ctx.Response, 200, Encoding.UTF8.GetBytes("ok"));
            return;
        }

        if (sPath.StartsWith("/public/"))
        {
            if (sPath.EndsWith("logo.php")) Reply(ctx.Response, 403, new byte[0]);
            else Reply(ctx.Response, 200, Encoding.UTF8.GetBytes(null != ctx.Request.QueryString["pin"] ? "status:4" : "status:3"));
            return;
        }

        string sFile = Path.GetFullPath(Path.Combine(sRoot, sPath.TrimStart('/')));
        if (sFile.StartsWith(sRoot) && File.Exists(sFile)) Reply(ctx.Response, 200, File.ReadAllBytes(sFile));
        else Reply(ctx.Response, 404, new byte[0]);
    }

    /// <summary>
    /// The content of the first part of a multipart form, or the whole body of any other post.
    /// </summary>
    static byte[] FilePart(byte[] body, string sType)
    {
        int iBoundary = (sType ?? "").IndexOf("boundary=");
        if (iBoundary < 0) return body;
        string sText = Encoding.GetEncoding(28591).GetString(body);
        int iStart = sText.IndexOf("\r\n\r\n") + 4;
        int iEnd = sText.IndexOf("\r\n--" + sType.Substring(iBoundary + 9), iStart);
        return Encoding.GetEncoding(28591).GetBytes(sText.Substring(iStart, iEnd - iStart));
    }

    static void Main(string[] args)
    {
        server srv = new server(args.Length > 0 ? args[0] : "serverdata", args.Length > 1 ? int.Parse(args[1]) : 8080);
        srv.Start();
        Console.WriteLine("serving on 127.0.0.1; Ctrl-C stops");
        Thread.Sleep(Timeout.Infinite);
    }
}
