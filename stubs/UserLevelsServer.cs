// Stand-in for the user-levels server: a small real HTTP server on this machine (System.Net.HttpListener).
// POST <prefix>levels stores the body and answers its new code; anything else answers 404.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

/// <summary>
/// A background thread serves requests one at a time, storing each posted level in Levels under
/// codes UL1001, UL1002 and so on, until Dispose closes the listener and the exception GetContext
/// then throws ends the loop.
/// </summary>
public class UserLevelsServer : IDisposable
{
    public readonly ConcurrentDictionary<string, string> Levels = new ConcurrentDictionary<string, string>();
    readonly HttpListener listener = new HttpListener();
    readonly string levelsPath;
    int lastCode = 1000;
    bool disposed;

    public UserLevelsServer(string prefix)
    {
        levelsPath = new Uri(prefix).AbsolutePath + "levels";
        listener.Prefixes.Add(prefix);
        listener.Start();
        new Thread(Loop) { IsBackground = true }.Start();
    }

    void Loop()
    {
        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); }
            catch (Exception) { return; } // stopped
            try { Answer(ctx.Request, ctx.Response); }
            catch (Exception) { try { ctx.Response.Abort(); } catch (Exception) { } }
        }
    }

    void Answer(HttpListenerRequest req, HttpListenerResponse res)
    {
        if (req.HttpMethod == "POST" && req.Url.AbsolutePath == levelsPath)
        {
            string body;
            using (var reader = new StreamReader(req.InputStream, req.ContentEncoding ?? Encoding.UTF8)) body = reader.ReadToEnd();
            string code = "UL" + Interlocked.Increment(ref lastCode);
            Levels[code] = body;
            Send(res, 200, code);
            return;
        }
        Send(res, 404, "not found");
    }

    static void Send(HttpListenerResponse res, int status, string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        res.StatusCode = status;
        res.ContentType = "text/plain; charset=utf-8";
        res.ContentLength64 = bytes.Length;
        res.OutputStream.Write(bytes, 0, bytes.Length);
        res.Close();
    }

    public void Dispose()
    {
        if (disposed) return;
        disposed = true;
        listener.Close();
    }
}
