namespace PC600.Infrastructure.Shared.Support.Models
{
	/// <summary>
	/// The steps of Test Connection, in the order they run: the internet check address resolves
	/// (DnsResolution) and answers a ping (GoogleDns); the host's service name resolves (PCODns) and
	/// its port accepts a connection (PCOPorts); the service answers (PCOConnect) and knows this
	/// terminal (PCOAuthentication).
	/// </summary>
	public enum TestConnectionStep
	{
		DnsResolution,
		GoogleDns,
		PCODns,
		PCOPorts,
		PCOConnect,
		PCOAuthentication
	}
}
