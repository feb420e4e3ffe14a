namespace PC600.Infrastructure
{
	/// <summary>Tells the host connection that the hosted-mode setting changed and it must reconnect.</summary>
	public static class HostedModeHelper
	{
		private static readonly object s_lock = new object();
		private static bool s_hostedModeChanged;

		/// <summary>Set when the setting changes; the connection clears it once it has reconnected.</summary>
		public static bool HostedModeChanged
		{
			get { lock (s_lock) return s_hostedModeChanged; }
			set { lock (s_lock) s_hostedModeChanged = value; }
		}
	}
}
