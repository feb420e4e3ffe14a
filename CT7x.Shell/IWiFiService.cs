using System;
using OpenNETCF;
using OpenNETCF.Net.NetworkInformation;

namespace CT7x.Shell
{
    /// <summary>
    /// The terminal's WiFi adapter: whether there is one and it is on, the signal of the network it
    /// is joined to, the networks in range, and joining one.
    /// </summary>
    public interface IWiFiService
    {
        /// <summary>
        /// Raised when the signal of the joined network changes (on the service's own thread).
        /// </summary>
        event EventHandler<GenericEventArgs<StrengthType>> SignalChanged;

        /// <summary>
        /// Raised when the adapter is turned on or off.
        /// </summary>
        event EventHandler WiFiEnabledChanged;

        StrengthType CurrentSignalStrength { get; }

        /// <summary>
        /// The terminal has a WiFi adapter.
        /// </summary>
        bool WiFiSupported { get; }

        /// <summary>
        /// The adapter is on. Setting it turns the adapter on or off and keeps the choice.
        /// </summary>
        bool WiFiEnabled { get; set; }

        /// <summary>
        /// Name of the network the adapter is joined to, or empty.
        /// </summary>
        string ConnectedNetwork { get; }

        /// <summary>
        /// The networks in range, strongest first; none while the adapter is off.
        /// </summary>
        IAccessPoint[] GetAccessPoints();

        /// <summary>
        /// Joins the named network; false when it refuses the passcode or is not in range.
        /// </summary>
        bool Connect(string networkName, string passcode);
    }
}
