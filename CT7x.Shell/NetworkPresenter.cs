/*
 * Edits and applies the address, subnet mask and gateway of one network adapter, chosen at
 * construction as LAN or WiFi. Each GetNew method opens an address entry dialog and, if the text
 * parses, keeps it as a pending value; the proposed, current and proposed-or-current getters
 * report pending values, live values from INetworkService, or a pending value falling back to the
 * live one. CommitNetworkChanges writes every pending value to the service and then clears them
 * all, so a value entered after a commit starts from nothing. DHCP is read and set directly on the
 * service, separately from the pending values. For any adapter type other than LAN or WiFi, the
 * prompts do nothing, the getters return IPAddress.Any and DHCP reads as false.
 */
using System;
using System.Net;
using OpenNETCF.IoC;
using OpenNETCF;
using OpenNETCF.Net.NetworkInformation;
using PC600.Infrastructure;

namespace CT7x.Shell
{
    class NetworkPresenter : PresenterBase
    {
        /// <summary>
        /// Fixed for the presenter's lifetime; every switch below picks the LAN or WLAN call of the
        /// network service from it.
        /// </summary>
        private AdapterType m_adapterType;
        private INetworkService m_networkService;
        
        /// <summary>
        /// Pending address, subnet and gateway; null means nothing is entered, and
        /// CommitNetworkChanges writes only the non-null ones.
        /// </summary>
        private IPAddress m_newAddress;
        private IPAddress m_newSubnet;
        private IPAddress m_newGateway;


        public NetworkPresenter(AdapterType adapterType)
        {
            m_adapterType = adapterType;
            // GetOrAdd returns the shared INetworkService from the root container, creating and
            // registering one if none exists yet.
            m_networkService = RootWorkItem.Services.GetOrAdd<INetworkService>();
        }

        public void GetNewIPAddress()
        {
            string addressString = null;

            switch (m_adapterType)
            {
                case AdapterType.LAN:
                    var addressLabel = "IP ADDRESS";
                    var initialText = m_newAddress == null ? IPAddress.Any : m_newAddress;
                    addressString = NavigationService.ShowNetworkAddressEntry(addressLabel, initialText);
                    break;
                case AdapterType.WiFi:
                    addressLabel = "WIFI ADDRESS";
                    initialText = m_newAddress == null ? IPAddress.Any : m_newAddress;
                    addressString = NavigationService.ShowNetworkAddressEntry(addressLabel, initialText);
                    break;
            }

            // A null result leaves any earlier pending address unchanged.
            if(addressString == null)
            {
                return;
            }

            try
            {
                // Text that fails to parse is ignored, so the previous pending address stays in
                // place.
                m_newAddress = IPAddress.Parse(addressString);
            }
            catch (Exception)
            {
            }
        }

        public void GetNewSubnet()
        {
            string addressString = null;

            switch (m_adapterType)
            {
                case AdapterType.LAN:
                    var addressLabel = "SUBNET MASK";
                    var initialText = m_newSubnet == null ? IPAddress.Any : m_newSubnet;
                    addressString = NavigationService.ShowNetworkAddressEntry(addressLabel, initialText);
                    break;
                case AdapterType.WiFi:
                    addressLabel = "WIFI SUBNET MASK";
                    initialText = m_newSubnet == null ? IPAddress.Any : m_newSubnet;
                    addressString = NavigationService.ShowNetworkAddressEntry(addressLabel, initialText);
                    break;
            }

            if (addressString == null)
            {
                return;
            }

            try
            {
                // As with the address, a parse failure leaves the earlier pending subnet
                // untouched.
                m_newSubnet = System.Net.IPAddress.Parse(addressString);
            }
            catch (Exception)
            {
            }
        }

        public void GetNewGateway()
        {
            string addressString = null;

            switch (m_adapterType)
            {
                case AdapterType.LAN:
                    var addressLabel = "GATEWAY";
                    var initialText = m_newGateway == null ? IPAddress.Any : m_newGateway;
                    addressString = NavigationService.ShowNetworkAddressEntry(addressLabel, initialText);
                    break;
                case AdapterType.WiFi:
                    addressLabel = "WIFI GATEWAY";
                    initialText = m_newGateway == null ? IPAddress.Any : m_newGateway;
                    addressString = NavigationService.ShowNetworkAddressEntry(addressLabel, initialText);
                    break;
            }

            if (addressString == null)
            {
                return;
            }

            try
            {
                m_newGateway = System.Net.IPAddress.Parse(addressString);
            }
            catch (Exception)
            {
                // Unlike the address and subnet, a gateway that fails to parse clears the pending
                // value, so the next commit does not write a gateway.
                m_newGateway = null;
            }
        }

        public string StringForNoIP
        {
            // The same text that IPAddress.Any produces.
            get { return "0.0.0.0"; }
        }

        public IPAddress GetProposedIPAddress()
        {
            return m_newAddress;
        }

        public IPAddress GetCurrentIPAddress()
        {
            switch (m_adapterType)
            {
                case AdapterType.LAN:
                    return m_networkService.GetLANAddress();
                case AdapterType.WiFi:
                    return m_networkService.GetWLANAddress();
            }

            // Reached only for an adapter type other than LAN or WiFi.
            return IPAddress.Any;
        }

        public IPAddress GetProposedOrCurrentIPAddress()
        {
            // A pending value wins, so a dialog result shows here before it is committed.
            if(m_newAddress != null)
            {
                return m_newAddress;
            }


            switch (m_adapterType)
            {
                case AdapterType.LAN:
                    return m_networkService.GetLANAddress();
                case AdapterType.WiFi:
                    return m_networkService.GetWLANAddress();
            }

            return IPAddress.Any;
        }

        public IPAddress GetProposedSubnet()
        {
            return m_newSubnet;
        }

        public IPAddress GetCurrentSubnet()
        {
            switch (m_adapterType)
            {
                case AdapterType.LAN:
                    return m_networkService.GetLANSubnet();
                case AdapterType.WiFi:
                    return m_networkService.GetWLANSubnet();
            }

            return IPAddress.Any;
        }

        public IPAddress GetProposedOrCurrentSubnet()
        {
            if(m_newSubnet != null)
            {
                return m_newSubnet;
            }

            switch (m_adapterType)
            {
                case AdapterType.LAN:
                    return m_networkService.GetLANSubnet();
                case AdapterType.WiFi:
                    return m_networkService.GetWLANSubnet();
            }

            return IPAddress.Any;
        }

        public IPAddress GetProposedGateway()
        {
            return m_newGateway;
        }

        public IPAddress GetCurrentGateway()
        {
            switch (m_adapterType)
            {
                case AdapterType.LAN:
                    return m_networkService.GetLANGateway();
                case AdapterType.WiFi:
                    return m_networkService.GetWLANGateway();
            }

            return IPAddress.Any;
        }

        public IPAddress GetProposedOrCurrentGateway()
        {
            if (m_newGateway != null)
            {
                return m_newGateway;
            }

            switch (m_adapterType)
            {
                case AdapterType.LAN:
                    return m_networkService.GetLANGateway();
                case AdapterType.WiFi:
                    return m_networkService.GetWLANGateway();
            }

            return IPAddress.Any;
        }

        public void ClearNetworkSettings()
        {
            m_newAddress = IPAddress.Any;
            m_newGateway = IPAddress.Any;
            m_newSubnet = IPAddress.Any;
        }

        public void CommitNetworkChanges()
        {
            var changedSettings = false;

            try
            {
                // Each of the three values is checked and written separately, in the order
                // address, subnet, gateway.
                if ((m_newAddress != null) && (m_newAddress != IPAddress.None))
                {
                    changedSettings = true;

                    switch (m_adapterType)
                    {
                        case AdapterType.LAN:
                            m_networkService.SetLANAddress(m_newAddress);
                            break;
                        case AdapterType.WiFi:
                            m_networkService.SetWLANAddress(m_newAddress);
                            break;
                    }
                }

                if (m_newSubnet != null)
                {
                    changedSettings = true;

                    switch (m_adapterType)
                    {
                        case AdapterType.LAN:
                            m_networkService.SetLANSubnet(m_newSubnet);
                            break;
                        case AdapterType.WiFi:
                            m_networkService.SetWLANSubnet(m_newSubnet);
                            break;
                    }
                }

                if (m_newGateway != null)
                {
                    changedSettings = true;

                    switch (m_adapterType)
                    {
                        case AdapterType.LAN:
                            m_networkService.SetLANGateway(m_newGateway);
                            break;
                        case AdapterType.WiFi:
                            m_networkService.SetWLANGateway(m_newGateway);
                            break;
                    }
                }
            }
            finally
            {
                // Runs even if a service setter throws, so values not yet written are discarded
                // and the exception still reaches the caller.
                m_newAddress = null;
                m_newSubnet = null;
                m_newGateway = null;
            }
        }
        public bool DHCPIsEnabled()
        {
            switch (m_adapterType)
            {
                case AdapterType.LAN:
                    return m_networkService.GetLANDHCP();
                case AdapterType.WiFi:
                    return m_networkService.GetWLANDHCP();
            }

            return false;
        }

        /// <summary>
        /// Applied to the adapter at once, without waiting for CommitNetworkChanges.
        /// </summary>
        public void SetDHCP(bool enabled)
        {
            switch (m_adapterType)
            {
                case AdapterType.LAN:
                    m_networkService.SetLANDHCP(enabled);
                    break;
                case AdapterType.WiFi:
                    m_networkService.SetWLANDHCP(enabled);
                    break;
            }
        }
    }
}
