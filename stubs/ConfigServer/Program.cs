// Stand-in for the game's remote config server: an HTTP server on 127.0.0.1 that answers every GET
// with {"ok":<ok>,"ret":[<values>]} from its arguments:
//   dotnet run --project stubs/ConfigServer -- [--port 8090] [--ok 1] 1 2 1 1 1 1
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

static class Program
{
    static void Main(string[] args)
    {
        int port = 8090, ok = 1;
        List<int> ret = new List<int>();
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[++i]);
            else if (args[i] == "--ok") ok = int.Parse(args[++i]);
            else ret.Add(int.Parse(args[i]));
        }
        string body = "{\"ok\":" + ok + ",\"ret\":[" + string.Join(",", ret) + "]}";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("config server on http://127.0.0.1:" + port + "/ answering " + body);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
