/*
 * Checks that a line written through the shared NetLogger instance reaches a TCP client connected
 * to the port the logger was initialised on. The logger is stopped in finally because its instance
 * outlives this test.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NETLogger;
using Xunit;

namespace CT7x.Tests
{
    public class NetLoggerTests
    {
        [Fact]
        public void ConnectedClientReceivesWhatWriteLineSent()
        {
            // Binding to port 0 lets the OS choose a free port. The listener is stopped at once so
            // the logger can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            NetLogger.Instance.Init(port);
            try
            {
                using (var client = new TcpClient("127.0.0.1", port))
                {
                    client.ReceiveTimeout = 5000;
                    var reader = new StreamReader(client.GetStream());
                    string line = null;
                    // The write repeats every 100 ms, up to 50 times (about 5 seconds), until data
                    // arrives, so the result does not depend on when the logger starts sending to
                    // the new client.
                    for (int i = 0; i < 50 && line == null; i++)
                    {
                        NetLogger.Instance.WriteLine("punch stored");
                        Thread.Sleep(100);
                        // Reads only when bytes are waiting, so ReadLine cannot block on an empty
                        // stream between writes.
                        if (client.Available > 0) line = reader.ReadLine();
                    }
                    Assert.Equal("punch stored", line);
                }
            }
            finally
            {
                NetLogger.Instance.Stop();
            }
        }
    }
}
