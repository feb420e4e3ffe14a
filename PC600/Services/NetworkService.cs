using System;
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

		/// <summary>
		/// The setting read from the adapter, or missing when there is no such adapter.
		/// </summary>
		private static T Read<T>(INetworkInterface adapter, Func<INetworkInterface, T> setting, T missing)
		{
			return adapter == null ? missing : setting(adapter);
		}

		/// <summary>
		/// Applies the change to the adapter; a missing adapter ignores it.
		/// </summary>
		private static void Change(INetworkInterface adapter, Action<INetworkInterface> change)
		{
			if (adapter != null) change(adapter);
		}

		public string WiFiAdapterName
		{
			get { return Read(WLAN, a => a.Name, string.Empty); }
		}

		public IPAddress GetLANAddress()
		{
			return Read(LAN, a => a.CurrentIpAddress, IPAddress.Any);
		}

		public IPAddress GetWLANAddress()
		{
			return Read(WLAN, a => a.CurrentIpAddress, IPAddress.Any);
		}

		public IPAddress GetLANSubnet()
		{
			return Read(LAN, a => a.CurrentSubnetMask, IPAddress.Any);
		}

		public IPAddress GetWLANSubnet()
		{
			return Read(WLAN, a => a.CurrentSubnetMask, IPAddress.Any);
		}

		public IPAddress GetLANGateway()
		{
			return Read(LAN, a => a.DefaultGateway, IPAddress.Any);
		}

		public IPAddress GetWLANGateway()
		{
			return Read(WLAN, a => a.DefaultGateway, IPAddress.Any);
		}

		public bool GetLANDHCP()
		{
			return Read(LAN, a => a.DhcpEnabled, false);
		}

		public bool GetWLANDHCP()
		{
			return Read(WLAN, a => a.DhcpEnabled, false);
		}

		public void SetLANAddress(IPAddress address)
		{
			Change(LAN, a => a.CurrentIpAddress = address);
		}

		public void SetWLANAddress(IPAddress address)
		{
			Change(WLAN, a => a.CurrentIpAddress = address);
		}

		public void SetLANSubnet(IPAddress subnet)
		{
			Change(LAN, a => a.CurrentSubnetMask = subnet);
		}

		public void SetWLANSubnet(IPAddress subnet)
		{
			Change(WLAN, a => a.CurrentSubnetMask = subnet);
		}

		public void SetLANGateway(IPAddress gateway)
		{
			Change(LAN, a => a.DefaultGateway = gateway);
		}

		public void SetWLANGateway(IPAddress gateway)
		{
			Change(WLAN, a => a.DefaultGateway = gateway);
		}

		public void SetLANDHCP(bool enabled)
		{
			Change(LAN, a => a.DhcpEnabled = enabled);
		}

		public void SetWLANDHCP(bool enabled)
		{
			Change(WLAN, a => a.DhcpEnabled = enabled);
		}
	}
}
