using OpenNETCF.Net.NetworkInformation;

namespace ResetCommon
{
	public static class Common
	{
		/// <summary>
		/// Puts the network adapters back to their factory setting: every adapter takes its
		/// address from DHCP again.
		/// </summary>
		public static void ResetNetworkRegistryEntries()
		{
			foreach (INetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
			{
				adapter.DhcpEnabled = true;
			}
		}
	}
}
