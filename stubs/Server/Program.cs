// Starts the stand-in server (StandInServer.cs) on 127.0.0.1, port 8090 unless given: mono StandInServer.exe [port]
using System;
using System.IO;
using System.Threading;

namespace StandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8090") + "/";
            using (var server = new StandInServer(prefix, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json")))
            {
                server.Start();
                Console.WriteLine("stand-in server listening on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
