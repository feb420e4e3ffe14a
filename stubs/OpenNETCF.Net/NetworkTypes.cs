// Stand-in for OpenNETCF.Net.NetworkInformation (not served by any package registry): network
// adapters and WiFi access points read from the stand-in's data file (NetworkData.cs); settings
// changed through these types are written back to that file, never to the machine.
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml.Linq;

namespace OpenNETCF.Net.NetworkInformation
{
    /// <summary>Reported WiFi signal strength (bars).</summary>
    public enum StrengthType
    {
        NotAWirelessAdapter = 0,
        NoSignal = 1,
        OutOfRange = NoSignal,
        VeryLow = 2,
        Low = 3,
        Good = 4,
        VeryGood = 5,
        Excellent = 6
    }

    public enum AuthenticationMode
    {
        Open,
        Shared,
        WPA,
        WPAPSK,
        WPA2,
        WPA2PSK
    }

    public enum WEPStatus
    {
        Enabled,
        Disabled,
        NoKeyMaterial,
        TKIPEnabled,
        AESEnabled
    }

    /// <summary>A received signal level in dBm and the bars it shows as.</summary>
    public class SignalStrength
    {
        public SignalStrength(int decibels)
        {
            Decibels = decibels;
        }

        public int Decibels { get; private set; }

        public StrengthType Strength
        {
            get
            {
                if (Decibels >= -50) return StrengthType.Excellent;
                if (Decibels >= -60) return StrengthType.VeryGood;
                if (Decibels >= -70) return StrengthType.Good;
                if (Decibels >= -80) return StrengthType.Low;
                if (Decibels >= -90) return StrengthType.VeryLow;
                return StrengthType.NoSignal;
            }
        }
    }

    public interface IAccessPoint
    {
        string Name { get; }
        SignalStrength SignalStrength { get; }
        AuthenticationMode AuthenticationMode { get; }
        WEPStatus Privacy { get; }
    }

    internal class AccessPoint : IAccessPoint
    {
        public AccessPoint(XElement element)
        {
            Name = (string)element.Attribute("name") ?? string.Empty;
            SignalStrength = new SignalStrength((int?)element.Attribute("signal") ?? -100);
            AuthenticationMode = NetworkData.ParseEnum((string)element.Attribute("authentication"), AuthenticationMode.Open);
            Privacy = NetworkData.ParseEnum((string)element.Attribute("privacy"), WEPStatus.Disabled);
        }

        public string Name { get; private set; }
        public SignalStrength SignalStrength { get; private set; }
        public AuthenticationMode AuthenticationMode { get; private set; }
        public WEPStatus Privacy { get; private set; }
    }

    public interface INetworkInterface
    {
        string Name { get; }
        IPAddress CurrentIpAddress { get; set; }
        IPAddress CurrentSubnetMask { get; set; }
        IPAddress DefaultGateway { get; set; }
        bool DhcpEnabled { get; set; }
    }

    /// <summary>An adapter of the data file; each setting read or written goes to the file.</summary>
    public class NetworkInterface : INetworkInterface
    {
        internal NetworkInterface(string name)
        {
            Name = name;
        }

        /// <summary>The adapters of the data file, wireless ones as WirelessZeroConfigNetworkInterface.</summary>
        public static INetworkInterface[] GetAllNetworkInterfaces()
        {
            List<INetworkInterface> result = new List<INetworkInterface>();
            foreach (XElement adapter in NetworkData.Load().Root.Elements("adapter"))
            {
                string name = (string)adapter.Attribute("name");
                if ((bool?)adapter.Attribute("wireless") ?? false)
                {
                    result.Add(new WirelessZeroConfigNetworkInterface(name));
                }
                else
                {
                    result.Add(new NetworkInterface(name));
                }
            }
            return result.ToArray();
        }

        public string Name { get; private set; }

        public IPAddress CurrentIpAddress
        {
            get { return GetAddress("address"); }
            set { SetValue("address", value.ToString()); }
        }

        public IPAddress CurrentSubnetMask
        {
            get { return GetAddress("subnet"); }
            set { SetValue("subnet", value.ToString()); }
        }

        public IPAddress DefaultGateway
        {
            get { return GetAddress("gateway"); }
            set { SetValue("gateway", value.ToString()); }
        }

        public bool DhcpEnabled
        {
            get { return (bool?)Adapter(NetworkData.Load()).Attribute("dhcp") ?? false; }
            set { SetValue("dhcp", value ? "true" : "false"); }
        }

        internal XElement Adapter(XDocument data)
        {
            foreach (XElement adapter in data.Root.Elements("adapter"))
            {
                if ((string)adapter.Attribute("name") == Name)
                {
                    return adapter;
                }
            }
            throw new InvalidOperationException("Adapter " + Name + " is no longer in the network data file.");
        }

        private IPAddress GetAddress(string attribute)
        {
            IPAddress address;
            return IPAddress.TryParse((string)Adapter(NetworkData.Load()).Attribute(attribute), out address)
                       ? address
                       : IPAddress.Any;
        }

        internal void SetValue(string attribute, string value)
        {
            XDocument data = NetworkData.Load();
            Adapter(data).SetAttributeValue(attribute, value);
            NetworkData.Save(data);
        }
    }

    /// <summary>A WiFi adapter: the access points in range and the network it is joined to.</summary>
    public class WirelessZeroConfigNetworkInterface : NetworkInterface
    {
        internal WirelessZeroConfigNetworkInterface(string name)
            : base(name)
        {
        }

        /// <summary>Access points in range, strongest first.</summary>
        public IAccessPoint[] NearbyAccessPoints
        {
            get
            {
                List<IAccessPoint> result = new List<IAccessPoint>();
                foreach (XElement element in Adapter(NetworkData.Load()).Elements("accessPoint"))
                {
                    result.Add(new AccessPoint(element));
                }
                result.Sort((a, b) => b.SignalStrength.Decibels.CompareTo(a.SignalStrength.Decibels));
                return result.ToArray();
            }
        }

        /// <summary>Name of the network the adapter is joined to, or empty.</summary>
        public string AssociatedAccessPoint
        {
            get { return (string)Adapter(NetworkData.Load()).Attribute("associated") ?? string.Empty; }
        }

        /// <summary>Signal of the joined network; no signal when it is not joined or out of range.</summary>
        public SignalStrength SignalStrength
        {
            get
            {
                string associated = AssociatedAccessPoint;
                foreach (IAccessPoint ap in NearbyAccessPoints)
                {
                    if (ap.Name == associated && associated.Length > 0)
                    {
                        return ap.SignalStrength;
                    }
                }
                return new SignalStrength(-100);
            }
        }

        /// <summary>
        /// Joins the named network. An access point that has a passcode in the data file accepts
        /// only that passcode; an open one accepts any. Returns false when refused or not in range.
        /// </summary>
        public bool ConnectToNetwork(string ssid, string passcode)
        {
            XDocument data = NetworkData.Load();
            XElement adapter = Adapter(data);
            foreach (XElement element in adapter.Elements("accessPoint"))
            {
                if ((string)element.Attribute("name") != ssid)
                {
                    continue;
                }
                string expected = (string)element.Attribute("passcode");
                if (!string.IsNullOrEmpty(expected) && expected != passcode)
                {
                    return false;
                }
                adapter.SetAttributeValue("associated", ssid);
                NetworkData.Save(data);
                return true;
            }
            return false;
        }
    }
}
