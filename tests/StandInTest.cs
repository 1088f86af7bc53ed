/*
 * xUnit builds a new instance for each test and disposes it afterwards, so every test gets its own
 * server process state. Config is static, so the assembly attribute runs tests one at a time.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GSignatureApplication.Tests
{
    /// <summary>
    /// Starts a fresh stand-in server on a free loopback port for each test and points Config at it.
    /// </summary>
    public abstract class StandInTest : IDisposable
    {
        protected readonly string Prefix;
        private readonly StandInServer server;

        protected StandInTest()
        {
            // Port 0 lets the system choose a free port. The probe is stopped so the server can
            // bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            server = new StandInServer(Prefix, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"));
            server.Start();
            // Base and download URLs share one prefix, and the gateway and trading site sit under
            // separate paths on the same server.
            Config.BaseUrl = Prefix + "platform/";
            Config.DownloadUrl = Prefix + "platform/";
            Config.ServiceUrl = Prefix + "mca/gateway";
            Config.URLJSGC = Prefix + "jsgc/";
        }

        public void Dispose()
        {
            server.Dispose();
        }

        protected static string Get(string url)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return client.DownloadString(url);
            }
        }
    }
}
