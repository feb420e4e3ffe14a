using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using OpenNETCF.IoC;

namespace CT7x.Shell
{
    /// <summary>
    /// The terminal's settings: the program's appSettings, and the settings a user changes on the
    /// terminal (clock format, WiFi on or off), which are kept in the user settings file named by
    /// the appSettings key "UserSettingsFile" and win over appSettings.
    /// </summary>
    public class ConfigurationService
    {
        private readonly object m_lock = new object();
        private XDocument m_userSettings;

        /// <summary>
        /// Memory-use limits, in percent of the device memory in use.
        /// </summary>
        public EnvironmentConfiguration GetEnvironmentConfiguration()
        {
            EnvironmentConfiguration config = new EnvironmentConfiguration();
            config.MemUsageError = GetInt("MemUsageError", 90);
            config.MemUsageWarning = GetInt("MemUsageWarning", 80);
            return config;
        }

        public TerminalConfiguration GetCurrentConfiguration()
        {
            TerminalConfiguration config = new TerminalConfiguration();
            config.ProgramMemoryThreshold = GetInt("ProgramMemoryThreshhold", 90);
            config.AmountDecimals = GetInt("AmountDecimals", 2);
            return config;
        }

        /// <summary>
        /// Times are shown as 14:05 instead of 2:05 PM.
        /// </summary>
        public bool Use24HourClock
        {
            get { return GetBool("Use24HourClock", false); }
            set { SetUserValue("Use24HourClock", value ? "true" : "false"); }
        }

        /// <summary>
        /// The user turned the WiFi adapter off.
        /// </summary>
        public bool WiFiDisabled
        {
            get { return GetBool("WiFiDisabled", false); }
            set { SetUserValue("WiFiDisabled", value ? "true" : "false"); }
        }

        /// <summary>
        /// The terminal offers transfers to another department.
        /// </summary>
        public bool TransfersEnabled
        {
            get { return GetBool("TransfersEnabled", true); }
        }

        /// <summary>
        /// The terminal takes amounts (tips) from employees.
        /// </summary>
        public bool TipsEnabled
        {
            get { return GetBool("TipsEnabled", true); }
        }

        /// <summary>
        /// Seconds without a touch or key after which the view on screen times out.
        /// </summary>
        public int ViewTimeoutSeconds
        {
            get { return GetInt("ViewTimeoutSeconds", 30); }
        }

        /// <summary>
        /// Seconds without a touch or key after which the home view gives way to the screen saver.
        /// </summary>
        public int ScreenSaverTimeoutSeconds
        {
            get { return GetInt("ScreenSaverTimeoutSeconds", 120); }
        }

        /// <summary>
        /// The user's value for key when one was saved, otherwise the appSettings value (null when
        /// neither has it).
        /// </summary>
        public string GetValue(string key)
        {
            lock (m_lock)
            {
                XElement saved = FindUserSetting(LoadUserSettings(), key);
                if (saved != null)
                {
                    return (string)saved.Attribute("value");
                }
            }
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// Saves a user's value for key in the user settings file.
        /// </summary>
        public void SetUserValue(string key, string value)
        {
            lock (m_lock)
            {
                XDocument settings = LoadUserSettings();
                XElement saved = FindUserSetting(settings, key);
                if (saved == null)
                {
                    saved = new XElement("add", new XAttribute("key", key));
                    settings.Root.Add(saved);
                }
                saved.SetAttributeValue("value", value);

                string path = UserSettingsPath;
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                settings.Save(path);
            }
        }

        /// <summary>
        /// A factory reset drops the user's settings: the appSettings values count again.
        /// </summary>
        [EventSubscription("event:FactoryResetRequested", ThreadOption.Caller)]
        public void OnFactoryResetRequested(object sender, EventArgs e)
        {
            lock (m_lock)
            {
                File.Delete(UserSettingsPath);
                m_userSettings = null;
            }
        }

        private int GetInt(string key, int fallback)
        {
            int value;
            return int.TryParse(GetValue(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        private bool GetBool(string key, bool fallback)
        {
            bool value;
            return bool.TryParse(GetValue(key), out value) ? value : fallback;
        }

        private static string UserSettingsPath
        {
            get
            {
                string path = ConfigurationManager.AppSettings["UserSettingsFile"];
                if (string.IsNullOrEmpty(path))
                {
                    path = "UserSettings.xml";
                }
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            }
        }

        /// <summary>
        /// The user settings file, read once.
        /// </summary>
        private XDocument LoadUserSettings()
        {
            if (m_userSettings == null)
            {
                string path = UserSettingsPath;
                m_userSettings = File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("settings"));
            }
            return m_userSettings;
        }

        private static XElement FindUserSetting(XDocument settings, string key)
        {
            foreach (XElement element in settings.Root.Elements("add"))
            {
                if ((string)element.Attribute("key") == key)
                {
                    return element;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Limits of the device's memory use, in percent.
    /// </summary>
    public class EnvironmentConfiguration
    {
        public int MemUsageError { get; set; }
        public int MemUsageWarning { get; set; }
    }

    public class TerminalConfiguration
    {
        /// <summary>
        /// The memory check's limit for the program's memory use.
        /// </summary>
        public int ProgramMemoryThreshold { get; set; }

        /// <summary>
        /// Decimal places of an amount typed at the terminal.
        /// </summary>
        public int AmountDecimals { get; set; }
    }
}
