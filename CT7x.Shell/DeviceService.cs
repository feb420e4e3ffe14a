/*
 * Wraps terminal hardware and some system settings behind IDeviceService. Creating an instance has
 * side effects. It registers every .ttf font in the calling assembly's folder, calls
 * SystemParametersInfo for font smoothing, and writes 0 to the registry value for screen-tap
 * sounds. The reset, relay, buzzer and battery members forward directly to TerminalDevice.
 * GetCurrentNIC picks one adapter from OpenNETCF's network list. StartMemoryCheck starts a
 * one-minute timer whose callback shares the threshold and an over-threshold latch with it, and
 * logs through the ILogService found in RootWorkItem.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;

using CT7x.Device;
using OpenNETCF.Net.NetworkInformation;
using OpenNETCF.WindowsCE;

using PC600.Infrastructure.Constants;
using PC600.Infrastructure.Services;
using OpenNETCF.IoC;

using PC600.Infrastructure;

namespace CT7x.Shell
{
    public class DeviceService : IDeviceService
    {
        #region Native Function Calls

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool SystemParametersInfo(
           uint uiAction,
           uint uiParam,
           ref int pvParam,
           uint fWinIni);

        [DllImport("coredll.dll")]
        static extern int AddFontResource(string lpszFilename);

        #endregion

        #region Constants

        const uint SPI_SETFONTSMOOTHING = 0x004B;
        const uint SPI_UPDATEINI = 0x0001;

        private const string SCREEN_TAP = @"ControlPanel\Volume";
        private const string SCREEN = "Screen";

        /// <summary>
        /// Period of the memory check timer in milliseconds, so 60000 ms is one minute.
        /// </summary>
        private const int MEMORY_CHECK_INTERVAL = 60000;

        #endregion

        /// <summary>
        /// Kept in a field so the running timer stays referenced. A non-null value also tells
        /// StartMemoryCheck that the timer already exists.
        /// </summary>
        private Timer m_memoryCheckTimer;
        private int m_memoryThreshold;
        /// <summary>
        /// Latch that is set once an error has been logged for the current over-threshold run, and
        /// cleared when the load falls below the threshold.
        /// </summary>
        private bool m_memoryOverThreshold;

        public DeviceService()
        {
            LoadLocalFonts();
            SetClearType();
            MakeScreenTapsSilent();
        }

        static void SetClearType()
        {
            int i = 0x0000;
            // uiParam 1 with SPI_SETFONTSMOOTHING asks for smoothing on, and SPI_UPDATEINI writes
            // the change to the user profile. The Boolean result is discarded, so construction
            // goes on either way.
            SystemParametersInfo(SPI_SETFONTSMOOTHING, 0x0001, ref i, SPI_UPDATEINI);
        }

        static void LoadLocalFonts()
        {
            // CodeBase is a URI string, so it is parsed into a Uri and LocalPath turns it back
            // into a file path before the directory is taken.
            string dir = Path.GetDirectoryName(new Uri(Assembly.GetCallingAssembly().GetName().CodeBase).LocalPath);
            // Only the top level of that directory is searched. With no .ttf files nothing is
            // registered, and AddFontResource's result is ignored.
            foreach (var file in Directory.GetFiles(dir, "*.ttf"))
            {
                AddFontResource(file);
            }
        }

        static void MakeScreenTapsSilent()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(SCREEN_TAP, true))
            {
                // OpenSubKey returns null when the key does not exist, and the setting is then
                // skipped rather than created.
                if (key != null)
                {
                    // The int 0 is stored as a DWORD, and Flush commits the change to the registry
                    // store.
                    key.SetValue(SCREEN, 0);
                    key.Flush();
                }
            }
        }

        public void SoftReset()
        {
            TerminalDevice.SoftReset();
        }

        public void HardReset()
        {
            TerminalDevice.HardReset();
        }

        public void ActivateRelay(int seconds)
        {
            TerminalDevice.PulseRelay(seconds);
        }

        public void PlayBadgeBuzzer()
        {
            TerminalDevice.SoundBuzzer();
        }

        public int BatteryPercent
        {
            get { return TerminalDevice.BatteryPercent; }
        }

        public double GetBatteryVoltage()
        {
            return TerminalDevice.BatteryVoltage;
        }

        public bool ACPowerPresent
        {
            get { return TerminalDevice.ACPowerPresent; }
        }

        /// <summary>
        /// The adapter in use: the first one with an address, else the WiFi adapter that is joined
        /// to a network, else the first adapter (null when there is none).
        /// </summary>
        public INetworkInterface GetCurrentNIC()
        {
            var adapters = NetworkInterface.GetAllNetworkInterfaces();
            var withAddress = adapters.FirstOrDefault(a => !a.CurrentIpAddress.Equals(System.Net.IPAddress.Any));
            if (withAddress != null)
            {
                return withAddress;
            }
            // Only WirelessZeroConfig adapters are considered at this step. A non-empty
            // AssociatedAccessPoint name counts as joined to a network.
            var joined = adapters.OfType<WirelessZeroConfigNetworkInterface>().FirstOrDefault(a => a.AssociatedAccessPoint.Length > 0);
            return joined ?? adapters.FirstOrDefault();
        }

        /// <summary>
        /// Checks the memory load every minute. When it reaches the threshold (percent) an error
        /// is logged once; it is logged again only after the load has dropped below. Calling this
        /// again only changes the threshold.
        /// </summary>
        public void StartMemoryCheck(int threshold)
        {
            m_memoryThreshold = threshold;
            if (m_memoryCheckTimer == null)
            {
                // A due time of 0 runs the first check at once on a thread-pool thread, then every
                // MEMORY_CHECK_INTERVAL ms after that.
                m_memoryCheckTimer = new Timer(CheckMemory, null, 0, MEMORY_CHECK_INTERVAL);
            }
        }

        void CheckMemory(object state)
        {
            // Example with threshold 80 and successive loads 75, 85, 90, 70, 82. The check at 85
            // logs and sets the latch, 90 is skipped, 70 clears the latch, and 82 logs again.
            int load = MemoryManagement.MemoryLoad;
            if (load < m_memoryThreshold)
            {
                m_memoryOverThreshold = false;
                return;
            }
            if (m_memoryOverThreshold)
            {
                return;
            }
            m_memoryOverThreshold = true;
            var logService = RootWorkItem.Services.Get<ILogService>();
            if (logService != null)
            {
                logService.Log(LogZone.Error, "Memory usage above program threshold : " + load);
            }
        }
    }
}
