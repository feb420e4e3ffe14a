/*
 * Runs TestConnectionProcessor's connection test against a locally started HostServer and checks
 * each progress step it reports. StartHost is also used by other test classes that need a host for
 * a sync or a live connection, and each caller must stop the host itself. TestConnection attaches
 * its handlers to the processor's progress and completion events before Start, then blocks until
 * completion or 30 seconds.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading;
using Host;
using PC600.DAL.BusinessLogic;
using PC600.Infrastructure.Shared.Support;
using PC600.Infrastructure.Shared.Support.Models;
using Xunit;

namespace CT7x.Tests
{
    public class HostTests
    {
        /// <summary>The host stand-in with its sample data (or the given data file), at the test config's HostAddress.</summary>
        internal static HostServer StartHost(string dataFile = null)
        {
            var host = new HostServer();
            // The port is taken from the HostAddress setting's URI, so the host listens where the
            // configured client connects. With no file given, it loads HostData.xml from beside
            // the test assembly.
            host.Start(new Uri(ConfigurationManager.AppSettings["HostAddress"]).Port,
                dataFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HostData.xml"));
            return host;
        }

        private static TestConnectionResult TestConnection(List<string> steps)
        {
            DataService store = DataServiceTests.NewStore();
            var processor = new TestConnectionProcessor(store.GetWebServiceAddress(), store.TestHostedMode, store.DoesTerminalExist);
            TestConnectionResult result = null;
            var complete = new ManualResetEvent(false);
            // Handlers are attached before Start so no early event is lost. Each step is recorded
            // as its name and success flag, e.g. "PCOPorts True".
            processor.ProgressUpdate += (step, success) => steps.Add(step + " " + success);
            processor.TestComplete += r => { result = r; complete.Set(); };
            processor.Start();
            // result stays null until TestComplete fires, so the test fails here if no completion
            // arrives within 30 seconds.
            Assert.True(complete.WaitOne(30000));
            return result;
        }

        [Fact]
        public void TestConnectionPassesEveryStepAgainstTheHost()
        {
            var steps = new List<string>();
            HostServer host = StartHost();
            try
            {
                // The test takes an empty Result string as a pass.
                Assert.Equal(string.Empty, TestConnection(steps).Result);
            }
            finally
            {
                // Stopped in finally so that a failed assertion still frees the port for later
                // tests.
                host.Stop();
            }
            // The list is compared in order, so the steps must be reported in exactly this
            // sequence.
            Assert.Equal(new[] { "DnsResolution True", "GoogleDns True", "PCODns True", "PCOPorts True", "PCOConnect True", "PCOAuthentication True" }, steps);
        }
    }
}
