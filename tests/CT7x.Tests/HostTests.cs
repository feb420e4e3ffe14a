using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using Host;
using PC600.DAL.BusinessLogic;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Shared.Support;
using PC600.Infrastructure.Shared.Support.Models;
using PC600.Services;
using Xunit;

namespace CT7x.Tests
{
    public class HostTests
    {
        /// <summary>The host stand-in with its sample data (or the given data file), at the test config's HostAddress.</summary>
        internal static HostServer StartHost(string dataFile = null)
        {
            var host = new HostServer();
            host.Start(new Uri(ConfigurationManager.AppSettings["HostAddress"]).Port,
                dataFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HostData.xml"));
            return host;
        }

        private static HostSyncService NewSync(DataService store)
        {
            return new HostSyncService(store, new LogService(store, new TimeService(store)));
        }

        [Fact]
        public void SyncAddsTheHostsEmployeesOnceAndSendsTheStoredPunches()
        {
            DataService store = DataServiceTests.NewStore();
            HostSyncService sync = NewSync(store);
            int finished = 0;
            sync.HostUpdateSyncFinished += (s, e) => finished++;
            HostServer host = StartHost();
            try
            {
                Assert.True(sync.Sync());
                IEmployee carlos = store.GetEmployeeByPIN("1022").Single();
                Assert.Equal("Diaz", carlos.LastName);
                Assert.Equal(new[] { "General", "Kitchen" }, store.GetDepartmentsForEmployee(carlos).Select(d => d.DepartmentName).OrderBy(n => n));
                store.AddPunch(store.CreateRegistrationForEmployee(carlos, DateTime.Now, 0, TransactionTypes.PunchClock));

                Assert.True(sync.Sync());
            }
            finally
            {
                host.Stop();
            }
            Assert.Equal(2, finished);
            Assert.Equal(3, store.GetEmployeeList().Count());
            Assert.Empty(store.GetUnsentPunches());
        }

        [Fact]
        public void SyncWithoutTheHostPublishesTheConnectionError()
        {
            DataService store = DataServiceTests.NewStore();
            HostSyncService sync = NewSync(store);
            bool error = false;
            sync.HostConnectionError += (s, e) => error = true;

            Assert.False(sync.Sync());
            Assert.True(error);
        }

        private static TestConnectionResult TestConnection(List<string> steps)
        {
            DataService store = DataServiceTests.NewStore();
            var processor = new TestConnectionProcessor(store.GetWebServiceAddress(), store.TestHostedMode, store.DoesTerminalExist);
            TestConnectionResult result = null;
            var complete = new ManualResetEvent(false);
            processor.ProgressUpdate += (step, success) => steps.Add(step + " " + success);
            processor.TestComplete += r => { result = r; complete.Set(); };
            processor.Start();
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
                Assert.Equal(string.Empty, TestConnection(steps).Result);
            }
            finally
            {
                host.Stop();
            }
            Assert.Equal(new[] { "DnsResolution True", "GoogleDns True", "PCODns True", "PCOPorts True", "PCOConnect True", "PCOAuthentication True" }, steps);
        }

        [Fact]
        public void TestConnectionFailsThePortStepWhenTheHostIsStopped()
        {
            var steps = new List<string>();
            StartHost().Stop();

            TestConnectionResult result = TestConnection(steps);
            Assert.Equal(new[] { "DnsResolution True", "GoogleDns True", "PCODns True", "PCOPorts False" }, steps);
            Assert.False(result.PCOServicePortPing);
        }
    }
}
