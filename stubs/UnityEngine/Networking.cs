// Stand-in for the Unity engine's web requests (UnityEngine.Networking and WWW): real HTTP through
// .NET on a background thread. When the environment variable BREAK_SERVER is set (for example
// http://127.0.0.1:8080), every request goes to that server instead of the host the code names;
// the path and query stay as written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine.Networking
{
    public interface IMultipartFormSection
    {
        string sectionName { get; }
        byte[] sectionData { get; }
        string fileName { get; }
        string contentType { get; }
    }

    public class MultipartFormFileSection : IMultipartFormSection
    {
        public string sectionName { get; private set; }
        public byte[] sectionData { get; private set; }
        public string fileName { get; private set; }
        public string contentType { get; private set; }

        public MultipartFormFileSection(string name, byte[] data, string fileName, string contentType)
        {
            sectionName = name; sectionData = data; this.fileName = fileName; this.contentType = contentType;
        }
    }

    public class DownloadHandler
    {
        public byte[] data;
        public string text { get { return null == data ? "" : Encoding.UTF8.GetString(data); } }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        public string url;
        public string method = "GET";
        byte[] body;
        string sContentType;
        HttpWebRequest req;
        volatile bool bDone, bAbort;
        public DownloadHandler downloadHandler = new DownloadHandlerBuffer();
        public string error;
        public bool isNetworkError;
        public bool isHttpError;
        public float downloadProgress;
        public ulong downloadedBytes;
        /// <summary>The requests sent and not yet ended, for the host.</summary>
        public static int iRunning;

        public static string Redirect(string sUrl)
        {
            string sServer = Environment.GetEnvironmentVariable("BREAK_SERVER");
            if (string.IsNullOrEmpty(sServer)) return sUrl;
            return sServer.TrimEnd('/') + new Uri(sUrl).PathAndQuery;
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri }; }

        public static UnityWebRequest Post(string uri, List<IMultipartFormSection> multipartFormSections)
        {
            string sBoundary = "----" + Guid.NewGuid().ToString("N");
            MemoryStream ms = new MemoryStream();
            foreach (IMultipartFormSection s in multipartFormSections)
            {
                byte[] head = Encoding.UTF8.GetBytes("--" + sBoundary + "\r\nContent-Disposition: form-data; name=\"" + s.sectionName
                    + "\"; filename=\"" + s.fileName + "\"\r\nContent-Type: " + s.contentType + "\r\n\r\n");
                ms.Write(head, 0, head.Length);
                ms.Write(s.sectionData, 0, s.sectionData.Length);
                ms.Write(Encoding.UTF8.GetBytes("\r\n"), 0, 2);
            }
            byte[] tail = Encoding.UTF8.GetBytes("--" + sBoundary + "--\r\n");
            ms.Write(tail, 0, tail.Length);
            return new UnityWebRequest { url = uri, method = "POST", body = ms.ToArray(), sContentType = "multipart/form-data; boundary=" + sBoundary };
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Interlocked.Increment(ref iRunning);
            new Thread(Run) { IsBackground = true }.Start();
            return new UnityWebRequestAsyncOperation { fnDone = () => bDone };
        }

        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        void Run()
        {
            try
            {
                req = (HttpWebRequest)WebRequest.Create(Redirect(url));
                req.Method = method;
                if (null != body)
                {
                    req.ContentType = sContentType;
                    using (Stream s = req.GetRequestStream()) s.Write(body, 0, body.Length);
                }
                HttpWebResponse resp;
                try { resp = (HttpWebResponse)req.GetResponse(); }
                catch (WebException e) when (e.Response is HttpWebResponse)
                {
                    resp = (HttpWebResponse)e.Response;
                    isHttpError = true;
                    error = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.StatusDescription;
                }
                using (resp)
                using (Stream s = resp.GetResponseStream())
                {
                    MemoryStream ms = new MemoryStream();
                    byte[] buf = new byte[16384];
                    int n;
                    while ((n = s.Read(buf, 0, buf.Length)) > 0)
                    {
                        if (bAbort) throw new WebException("Request aborted");
                        ms.Write(buf, 0, n);
                        downloadedBytes += (ulong)n;
                        if (resp.ContentLength > 0) downloadProgress = (float)downloadedBytes / resp.ContentLength;
                    }
                    downloadHandler.data = ms.ToArray();
                    downloadProgress = 1;
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = bAbort ? "Request aborted" : e.Message;
            }
            bDone = true;
            Interlocked.Decrement(ref iRunning);
        }

        public void Abort()
        {
            bAbort = true;
            if (null != req) req.Abort();
        }

        /// <summary>
        /// This does nothing here, while Unity's Dispose releases the request's native resources.
        /// </summary>
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    public class WWW
    {
        Networking.UnityWebRequest req;
        AsyncOperation op;

        public WWW(string url)
        {
            req = Networking.UnityWebRequest.Get(url);
            op = req.SendWebRequest();
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

        public bool isDone { get { return op.isDone; } }
        public float progress { get { return req.downloadProgress; } }
        public string error { get { return isDone && (req.isNetworkError || req.isHttpError) ? req.error : null; } }
        public byte[] bytes { get { return req.downloadHandler.data; } }
    }
}
