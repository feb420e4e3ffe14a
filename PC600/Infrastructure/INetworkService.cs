/*
 * Declares how the address, subnet mask, gateway and DHCP setting of the wired (LAN) and wireless
 * (WLAN) adapters are read and changed, with one Get and one Set member for each setting of each
 * adapter.
 */
using System.Net;

namespace PC600.Infrastructure
{
	/// <summary>TCP/IP settings of the wired (LAN) and wireless (WLAN) adapters.</summary>
	public interface INetworkService
	{
		string WiFiAdapterName { get; }
		IPAddress GetLANAddress();
		IPAddress GetWLANAddress();
		IPAddress GetLANSubnet();
		IPAddress GetWLANSubnet();
		IPAddress GetLANGateway();
		IPAddress GetWLANGateway();
		bool GetLANDHCP();
		bool GetWLANDHCP();
		void SetLANAddress(IPAddress address);
		void SetWLANAddress(IPAddress address);
		void SetLANSubnet(IPAddress subnet);
		void SetWLANSubnet(IPAddress subnet);
		void SetLANGateway(IPAddress gateway);
		void SetWLANGateway(IPAddress gateway);
		void SetLANDHCP(bool enabled);
		void SetWLANDHCP(bool enabled);
	}
}
