// Stand-in for the terminal's board support library (the vendor's device driver calls for the door
// relay, the badge buzzer, the soft and hard resets and the battery gauge; no package registry
// serves it). There is no such hardware here: each action is appended as one line,
// "time<TAB>action<TAB>detail", to the device log named by the appSettings key "DeviceLogPath"
// (default DeviceLog.txt beside the program). A reset ends the program as the reboot would. The
// battery values are read from the file named by "BatteryStatePath" (default Battery.txt; lines
// "percent=NN", "voltage=N.NN" and "ac=0" while the terminal runs on its battery), so they can be
// changed while the program runs.
using System;
using System.Configuration;
using System.Globalization;
using System.IO;

namespace CT7x.Device
{
    public static class TerminalDevice
    {
        private const int FullPercent = 100;
        private const double FullVoltage = 4.2;

        private static readonly object s_lock = new object();

        /// <summary>
        /// What a reset does after it is logged: the device reboots, which ends the program. A test
        /// replaces it to stay alive.
        /// </summary>
        public static Action Restart = delegate { Environment.Exit(0); };

        /// <summary>Closes the relay for the given number of seconds.</summary>
        public static void PulseRelay(int seconds)
        {
            Log("relay", seconds.ToString(CultureInfo.InvariantCulture) + " s");
        }

        public static void SoundBuzzer()
        {
            Log("buzzer", string.Empty);
        }

        /// <summary>Warm reboot: the program ends and the stored data stays.</summary>
        public static void SoftReset()
        {
            Log("reset", "soft");
            Restart();
        }

        /// <summary>Cold reboot: the program ends and the device comes back as after power-up.</summary>
        public static void HardReset()
        {
            Log("reset", "hard");
            Restart();
        }

        /// <summary>Charge left, 0-100.</summary>
        public static int BatteryPercent
        {
            get
            {
                string value = ReadBatteryValue("percent");
                int percent;
                if (value == null || !int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out percent))
                {
                    return FullPercent;
                }
                return Math.Max(0, Math.Min(100, percent));
            }
        }

        /// <summary>The terminal runs on mains power (true unless the file says "ac=0").</summary>
        public static bool ACPowerPresent
        {
            get { return ReadBatteryValue("ac") != "0"; }
        }

        /// <summary>Battery voltage in volts.</summary>
        public static double BatteryVoltage
        {
            get
            {
                string value = ReadBatteryValue("voltage");
                double voltage;
                if (value == null || !double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out voltage))
                {
                    return FullVoltage;
                }
                return voltage;
            }
        }

        private static string SettingPath(string key, string fallback)
        {
            string path = ConfigurationManager.AppSettings[key];
            if (string.IsNullOrEmpty(path))
            {
                path = fallback;
            }
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
        }

        private static string ReadBatteryValue(string name)
        {
            string path = SettingPath("BatteryStatePath", "Battery.txt");
            if (!File.Exists(path))
            {
                return null;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                int equals = line.IndexOf('=');
                if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), name, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(equals + 1).Trim();
                }
            }
            return null;
        }

        private static void Log(string action, string detail)
        {
            string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}\t{2}",
                DateTime.Now, action, detail);
            lock (s_lock)
            {
                File.AppendAllText(SettingPath("DeviceLogPath", "DeviceLog.txt"), line + Environment.NewLine);
            }
        }
    }
}
