// Stand-in for the game's remote config server: an HTTP server on 127.0.0.1 that answers every GET
// with its body, {"ok":<ok>,"ret":[<values>]}.
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

public class ConfigServer
{
    readonly HttpListener listener = new HttpListener();

    /// <summary>What every GET is answered with.</summary>
    public string Body;

    public ConfigServer(int port, int ok, IEnumerable<int> ret)
    {
        Body = Reply(ok, ret);
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static string Reply(int ok, IEnumerable<int> ret) { return "{\"ok\":" + ok + ",\"ret\":[" + string.Join(",", ret) + "]}"; }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context = listener.GetContext();
            byte[] bytes = Encoding.UTF8.GetBytes(Body);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
