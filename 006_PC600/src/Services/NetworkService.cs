using System.Linq;
using System.Net;
using OpenNETCF.Net.NetworkInformation;
using PC600.Infrastructure;

namespace PC600.Services
{
	/// <summary>
	/// TCP/IP settings of the terminal's adapters: LAN is the wired adapter, WLAN the wireless
	/// (zero-config) one. A missing adapter reads as 0.0.0.0 without DHCP and ignores changes.
	/// </summary>
	public class NetworkService : INetworkService
	{
		private static INetworkInterface LAN
		{
			get { return NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => !(n is WirelessZeroConfigNetworkInterface)); }
		}

		private static INetworkInterface WLAN
		{
			get { return NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n is WirelessZeroConfigNetworkInterface); }
		}

		public string WiFiAdapterName
		{
			get
			{
				INetworkInterface adapter = WLAN;
				return adapter == null ? string.Empty : adapter.Name;
			}
		}

		public IPAddress GetLANAddress()
		{
			INetworkInterface adapter = LAN;
			return adapter == null ? IPAddress.Any : adapter.CurrentIpAddress;
		}

		public IPAddress GetWLANAddress()
		{
			INetworkInterface adapter = WLAN;
			return adapter == null ? IPAddress.Any : adapter.CurrentIpAddress;
		}

		public IPAddress GetLANSubnet()
		{
			INetworkInterface adapter = LAN;
			return adapter == null ? IPAddress.Any : adapter.CurrentSubnetMask;
		}

		public IPAddress GetWLANSubnet()
		{
			INetworkInterface adapter = WLAN;
			return adapter == null ? IPAddress.Any : adapter.CurrentSubnetMask;
		}

		public IPAddress GetLANGateway()
		{
			INetworkInterface adapter = LAN;
			return adapter == null ? IPAddress.Any : adapter.DefaultGateway;
		}

		public IPAddress GetWLANGateway()
		{
			INetworkInterface adapter = WLAN;
			return adapter == null ? IPAddress.Any : adapter.DefaultGateway;
		}

		public bool GetLANDHCP()
		{
			INetworkInterface adapter = LAN;
			return adapter != null && adapter.DhcpEnabled;
		}

		public bool GetWLANDHCP()
		{
			INetworkInterface adapter = WLAN;
			return adapter != null && adapter.DhcpEnabled;
		}

		public void SetLANAddress(IPAddress address)
		{
			INetworkInterface adapter = LAN;
			if (adapter != null) adapter.CurrentIpAddress = address;
		}

		public void SetWLANAddress(IPAddress address)
		{
			INetworkInterface adapter = WLAN;
			if (adapter != null) adapter.CurrentIpAddress = address;
		}

		public void SetLANSubnet(IPAddress subnet)
		{
			INetworkInterface adapter = LAN;
			if (adapter != null) adapter.CurrentSubnetMask = subnet;
		}

		public void SetWLANSubnet(IPAddress subnet)
		{
			INetworkInterface adapter = WLAN;
			if (adapter != null) adapter.CurrentSubnetMask = subnet;
		}

		public void SetLANGateway(IPAddress gateway)
		{
			INetworkInterface adapter = LAN;
			if (adapter != null) adapter.DefaultGateway = gateway;
		}

		public void SetWLANGateway(IPAddress gateway)
		{
			INetworkInterface adapter = WLAN;
			if (adapter != null) adapter.DefaultGateway = gateway;
		}

		public void SetLANDHCP(bool enabled)
		{
			INetworkInterface adapter = LAN;
			if (adapter != null) adapter.DhcpEnabled = enabled;
		}

		public void SetWLANDHCP(bool enabled)
		{
			INetworkInterface adapter = WLAN;
			if (adapter != null) adapter.DhcpEnabled = enabled;
		}
	}
}
