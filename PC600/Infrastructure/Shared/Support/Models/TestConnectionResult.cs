namespace PC600.Infrastructure.Shared.Support.Models
{
	/// <summary>What a Test Connection run found. The steps after the first failing stage stay false.</summary>
	public class TestConnectionResult
	{
		public TestConnectionResult()
		{
			Result = string.Empty;
		}

		/// <summary>The internet check address resolved.</summary>
		public bool GoogleDnsResolution { get; set; }
		/// <summary>The internet check address answered a ping.</summary>
		public bool GooglePing { get; set; }
		/// <summary>The host name of the service address resolved.</summary>
		public bool PCOServiceDnsResolution { get; set; }
		/// <summary>The service's port accepted a connection.</summary>
		public bool PCOServicePortPing { get; set; }
		/// <summary>The service answered.</summary>
		public bool PCOServiceAvailable { get; set; }
		/// <summary>The service knows this terminal's serial number.</summary>
		public bool TerminalExists { get; set; }
		/// <summary>Why the run failed, short enough for the stage's label; empty when every step passed.</summary>
		public string Result { get; set; }
	}
}
