// Starts the config server stand-in:
//   dotnet run --project stubs/ConfigServer -- [--port 8090] [--ok 1] 1 2 1 1 1 1
using System;
using System.Collections.Generic;
using System.Threading;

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
        ConfigServer server = new ConfigServer(port, ok, ret);
        Console.WriteLine("config server on http://127.0.0.1:" + port + "/ answering " + server.Body);
        Thread.Sleep(Timeout.Infinite);
    }
}
