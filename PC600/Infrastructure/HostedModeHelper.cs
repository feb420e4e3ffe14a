namespace PC600.Infrastructure
{
	/// <summary>Tells the host connection that the hosted-mode setting changed and it must reconnect.</summary>
	public static class HostedModeHelper
	{
		/// <summary>Set when the setting changes, so the host connection is made again.</summary>
		public static bool HostedModeChanged { get; set; }
	}
}
