using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using OpenNETCF;
using PC600.DAL.BusinessLogic;
using PC600.Infrastructure.BusinessEntities;
using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;

namespace PC600.Services
{
	/// <summary>
	/// The terminal's connection to the host at the store's host address (the appSettings key
	/// "HostAddress", a URL). RefreshConnectionState reaches the host (the store's TestHostedMode and
	/// DoesTerminalExist) and raises the events of what changed (state, hosted mode and terminal on
	/// the first refresh), on the caller's thread. It runs by itself every RefreshInterval, so the
	/// state follows the host coming and going.
	/// </summary>
	public class ConnectivityService : IConnectivityService
	{
		private const int RefreshInterval = 15000;

		private readonly object m_lock = new object();
		private readonly DataService m_dataService;
		private ConnectionMode m_connectionMode;
		private int m_storedMode;
		private ConnectionState? m_connectionState;
		private bool? m_terminalInDb;
		private bool? m_hostedMode;
		private readonly Timer m_refreshTimer;

		public event EventHandler<GenericEventArgs<ConnectionMode>> ConnectionModeChanged;
		public event EventHandler<GenericEventArgs<ConnectionState>> ConnectionStateChanged;
		public event EventHandler<GenericEventArgs<bool>> HostedModeChanged;
		public event EventHandler<GenericEventArgs<bool>> TerminalInDbChanged;

		public ConnectivityService(DataService dataService)
		{
			m_dataService = dataService;
			m_storedMode = dataService.GetSystemInfo().CommunicationMode;
			m_connectionMode = (ConnectionMode)m_storedMode;
			m_refreshTimer = new Timer(delegate { RefreshConnectionState(); }, null, RefreshInterval, RefreshInterval);
		}

		public ConnectionMode ConnectionMode
		{
			get { lock (m_lock) return m_connectionMode; }
			set
			{
				lock (m_lock)
				{
					if (m_connectionMode == value) return;
					m_connectionMode = value;
				}
				ConnectionModeChanged.Fire(this, new GenericEventArgs<ConnectionMode>(value));
			}
		}

		public ConnectionState ConnectionState
		{
			get { lock (m_lock) return m_connectionState ?? ConnectionState.Disconnected; }
		}

		public bool IsTerminalInDatabase
		{
			get { lock (m_lock) return m_terminalInDb ?? false; }
		}

		public bool IsHostedMode
		{
			get { return m_dataService.GetSystemInfo().IsHostedMode; }
		}

		/// <summary>
		/// The host's address, or null when none is set. A new address replaces the host in the
		/// store's host address, and is tried at once.
		/// </summary>
		public IPAddress HostIP
		{
			get
			{
				Uri address;
				if (!Uri.TryCreate(m_dataService.GetWebServiceAddress(), UriKind.Absolute, out address))
				{
					return null;
				}
				IPAddress ip;
				if (IPAddress.TryParse(address.DnsSafeHost, out ip))
				{
					return ip;
				}
				try
				{
					return Dns.GetHostAddresses(address.DnsSafeHost).FirstOrDefault();
				}
				catch (SocketException)
				{
					return null;
				}
			}
			set
			{
				Uri address;
				UriBuilder builder = Uri.TryCreate(m_dataService.GetWebServiceAddress(), UriKind.Absolute, out address)
					                     ? new UriBuilder(address)
					                     : new UriBuilder(Uri.UriSchemeHttp, string.Empty);
				builder.Host = value.ToString();
				m_dataService.SetWebServiceAddress(builder.Uri.ToString());

				RefreshConnectionState();
			}
		}

		public void RefreshConnectionState()
		{
			ISystemInfo info = m_dataService.GetSystemInfo();

			// A mode saved since the last look (live sync switched on or off) replaces the current one.
			bool modeSaved;
			lock (m_lock)
			{
				modeSaved = info.CommunicationMode != m_storedMode;
				m_storedMode = info.CommunicationMode;
			}
			if (modeSaved)
			{
				ConnectionMode = (ConnectionMode)info.CommunicationMode;
			}

			ConnectionState state = m_dataService.TestHostedMode() ? ConnectionState.Connected : ConnectionState.Disconnected;
			bool terminalInDb = state == ConnectionState.Connected && m_dataService.DoesTerminalExist();
			bool hostedChanged, stateChanged, terminalChanged;
			lock (m_lock)
			{
				hostedChanged = m_hostedMode != info.IsHostedMode;
				stateChanged = m_connectionState != state;
				terminalChanged = m_terminalInDb != terminalInDb;
				m_hostedMode = info.IsHostedMode;
				m_connectionState = state;
				m_terminalInDb = terminalInDb;
			}
			if (hostedChanged)
			{
				HostedModeChanged.Fire(this, new GenericEventArgs<bool>(info.IsHostedMode));
			}
			if (stateChanged)
			{
				ConnectionStateChanged.Fire(this, new GenericEventArgs<ConnectionState>(state));
			}
			if (terminalChanged)
			{
				TerminalInDbChanged.Fire(this, new GenericEventArgs<bool>(terminalInDb));
			}
		}
	}
}
