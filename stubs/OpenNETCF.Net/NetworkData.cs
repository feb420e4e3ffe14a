// Stand-in for the device's network adapters (OpenNETCF.Net reads them from the CE registry and
// NDIS): an XML file of the stand-in's, named by the appSettings key "NetworkDataFile" (default
// NetworkStandIn.xml beside the program). The file is read again whenever it changes, so a test
// or a person can change adapters and access points while the program runs.
using System;
using System.Configuration;
using System.IO;
using System.Xml.Linq;

namespace OpenNETCF.Net.NetworkInformation
{
    internal static class NetworkData
    {
        private static readonly object s_lock = new object();
        private static XDocument s_data;
        private static DateTime s_loadedWriteTime;

        public static string FilePath
        {
            get
            {
                string path = ConfigurationManager.AppSettings["NetworkDataFile"];
                if (string.IsNullOrEmpty(path))
                {
                    path = "NetworkStandIn.xml";
                }
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            }
        }

        /// <summary>A copy of the file's contents (an empty adapter list when there is no file).</summary>
        public static XDocument Load()
        {
            lock (s_lock)
            {
                string path = FilePath;
                if (!File.Exists(path))
                {
                    return new XDocument(new XElement("network"));
                }
                DateTime writeTime = File.GetLastWriteTimeUtc(path);
                if (s_data == null || writeTime != s_loadedWriteTime)
                {
                    s_data = XDocument.Load(path);
                    s_loadedWriteTime = writeTime;
                }
                return new XDocument(s_data);
            }
        }

        public static void Save(XDocument data)
        {
            lock (s_lock)
            {
                string path = FilePath;
                data.Save(path);
                s_data = new XDocument(data);
                s_loadedWriteTime = File.GetLastWriteTimeUtc(path);
            }
        }

        public static T ParseEnum<T>(string text, T fallback) where T : struct
        {
            T value;
            return Enum.TryParse(text, true, out value) ? value : fallback;
        }
    }
}
