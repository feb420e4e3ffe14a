using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using PC600.Infrastructure.Shared.Support.Models;

namespace PC600.Infrastructure.Shared.Support
{
	/// <summary>
	/// Support → Test Connection. Three stages run on a worker thread: the internet (the name in the
	/// appSettings key "InternetCheckAddress" resolves and answers a ping), the host's ports (the host
	/// of the service address resolves and its port accepts a TCP connection) and the service (it
	/// answers, and knows this terminal). ProgressUpdate reports each step as it ends; the run stops
	/// after the first failing stage and TestComplete gives the result. Start runs it again.
	/// </summary>
	public class TestConnectionProcessor : IDisposable
	{
		private const int StepTimeout = 3000;

		private readonly string m_serviceAddress;
		private readonly Func<bool> m_testHostedMode;
		private readonly Func<bool> m_doesTerminalExist;
		private int m_run;

		public event Action<TestConnectionStep, bool> ProgressUpdate;
		public event Action<TestConnectionResult> TestComplete;

		/// <param name="serviceAddress">The host's service URL.</param>
		/// <param name="testHostedMode">Whether the service answers.</param>
		/// <param name="doesTerminalExist">Whether the service knows this terminal.</param>
		public TestConnectionProcessor(string serviceAddress, Func<bool> testHostedMode, Func<bool> doesTerminalExist)
		{
			m_serviceAddress = serviceAddress;
			m_testHostedMode = testHostedMode;
			m_doesTerminalExist = doesTerminalExist;
		}

		public void Start()
		{
			int run = Interlocked.Increment(ref m_run);
			new Thread(() => Run(run)) { IsBackground = true, Name = "TestConnection" }.Start();
		}

		/// <summary>A run under way raises no more events; its current step ends by itself.</summary>
		public void Stop()
		{
			Interlocked.Increment(ref m_run);
		}

		public void Dispose()
		{
			Stop();
		}

		private void Run(int run)
		{
			TestConnectionResult result = new TestConnectionResult();

			IPAddress internet = Resolve(ConfigurationManager.AppSettings["InternetCheckAddress"]);
			result.GoogleDnsResolution = internet != null;
			Report(run, TestConnectionStep.DnsResolution, result.GoogleDnsResolution);
			result.GooglePing = internet != null && Pings(internet);
			Report(run, TestConnectionStep.GoogleDns, result.GooglePing);
			if (!result.GooglePing)
			{
				Complete(run, result, internet == null ? "No DNS" : "No ping reply");
				return;
			}

			Uri service;
			Uri.TryCreate(m_serviceAddress, UriKind.Absolute, out service);
			IPAddress host = service == null ? null : Resolve(service.DnsSafeHost);
			result.PCOServiceDnsResolution = host != null;
			Report(run, TestConnectionStep.PCODns, result.PCOServiceDnsResolution);
			result.PCOServicePortPing = host != null && Connects(host, service.Port);
			Report(run, TestConnectionStep.PCOPorts, result.PCOServicePortPing);
			if (!result.PCOServicePortPing)
			{
				Complete(run, result, host == null ? "Host not found" : "Port " + service.Port + " closed");
				return;
			}

			result.PCOServiceAvailable = m_testHostedMode();
			Report(run, TestConnectionStep.PCOConnect, result.PCOServiceAvailable);
			result.TerminalExists = result.PCOServiceAvailable && m_doesTerminalExist();
			Report(run, TestConnectionStep.PCOAuthentication, result.TerminalExists);
			Complete(run, result, !result.PCOServiceAvailable ? "No service" : result.TerminalExists ? string.Empty : "Terminal unknown");
		}

		private void Report(int run, TestConnectionStep step, bool success)
		{
			Action<TestConnectionStep, bool> handler = ProgressUpdate;
			if (run == m_run && handler != null)
			{
				handler(step, success);
			}
		}

		private void Complete(int run, TestConnectionResult result, string failure)
		{
			result.Result = failure;
			Action<TestConnectionResult> handler = TestComplete;
			if (run == m_run && handler != null)
			{
				handler(result);
			}
		}

		/// <summary>The first IPv4 address of the name (or the address itself), or null.</summary>
		private static IPAddress Resolve(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			try
			{
				IPAddress[] addresses = Dns.GetHostAddresses(name);
				return addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses.FirstOrDefault();
			}
			catch (SocketException)
			{
				return null;
			}
		}

		private static bool Pings(IPAddress address)
		{
			try
			{
				using (Ping ping = new Ping())
				{
					return ping.Send(address, StepTimeout).Status == IPStatus.Success;
				}
			}
			catch (PingException)
			{
				return false;
			}
		}

		private static bool Connects(IPAddress address, int port)
		{
			using (TcpClient client = new TcpClient(address.AddressFamily))
			{
				IAsyncResult connecting = client.BeginConnect(address, port, null, null);
				return connecting.AsyncWaitHandle.WaitOne(StepTimeout) && client.Connected;
			}
		}
	}
}
