/*
 * Serves notification images for battery, signal, cloud and sync states from the project's
 * resources through read-only properties. Each getter follows the same pattern: when caching is on
 * it looks up its own string key in a shared dictionary, returns the stored Image on a hit, and on
 * a miss reads the resource, stores it and returns it. The constructor turns caching on and
 * creates the dictionary, so the first read of a property loads the resource and later reads of
 * that property on the same instance return the same Image object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CT7x.Shell
{
    public class NotificationImages
    {
        /// <summary>
        /// Set only in the constructor; when false, getters go straight to the resources and never
        /// touch m_cache, which then stays null.
        /// </summary>
        private bool m_useCaching;
        /// <summary>
        /// Maps each property's key string to the Image first returned for it; entries are added
        /// and never removed, so they live as long as this instance.
        /// </summary>
        private Dictionary<String, Image> m_cache;
        public Image BatteryCharging
        {
            get
            {
                // The flag is tested first because m_cache exists only when caching is on.
                if (!m_useCaching)
                    return Properties.Resources.notification_black_charging;
                // Caching 
                if (m_cache.ContainsKey("BatteryCharging"))
                    return m_cache["BatteryCharging"];
                var result = Properties.Resources.notification_black_charging;
                m_cache.Add("BatteryCharging", result);
                return result;
            }
        }
        public Image Battery
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.notification_black_battery;
                // Caching 
                if (m_cache.ContainsKey("Battery"))
                    return m_cache["Battery"];
                var result = Properties.Resources.notification_black_battery;
                m_cache.Add("Battery", result);
                return result;
            }
        }
        /// <summary>
        /// BatteryFull and BatteryLow read the full and low battery resources; the key string
        /// matches the property name, as in every getter here.
        /// </summary>
        public Image BatteryFull
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.notification_full_battery;
                // Caching 
                if (m_cache.ContainsKey("BatteryFull"))
                    return m_cache["BatteryFull"];
                var result = Properties.Resources.notification_full_battery;
                m_cache.Add("BatteryFull", result);
                return result;
            }
        }
        public Image BatteryLow
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.notification_low_battery;
                // Caching 
                if (m_cache.ContainsKey("BatteryLow"))
                    return m_cache["BatteryLow"];
                var result = Properties.Resources.notification_low_battery;
                m_cache.Add("BatteryLow", result);
                return result;
            }
        }
        /// <summary>
        /// Signal_0 to Signal_5 give six levels, each reading the resource with the same digit,
        /// signal0 through signal5, under its own key.
        /// </summary>
        public Image Signal_0
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.notification_black_signal0;
                // Caching 
                if (m_cache.ContainsKey("Signal_0"))
                    return m_cache["Signal_0"];
                var result = Properties.Resources.notification_black_signal0;
                m_cache.Add("Signal_0", result);
                return result;
            }
        }
        public Image Signal_1
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.notification_black_signal1;
                // Caching 
                if (m_cache.ContainsKey("Signal_1"))
                    return m_cache["Signal_1"];
                var result = Properties.Resources.notification_black_signal1;
                m_cache.Add("Signal_1", result);
                return result;
            }
        }
        public Image Signal_2
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.notification_black_signal2;
                // Caching 
                if (m_cache.ContainsKey("Signal_2"))
                    return m_cache["Signal_2"];
                var result = Properties.Resources.notification_black_signal2;
                m_cache.Add("Signal_2", result);
                return result;
            }
        }
        public Image Signal_3
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.notification_black_signal3;
                // Caching 
                if (m_cache.ContainsKey("Signal_3"))
                    return m_cache["Signal_3"];
                var result = Properties.Resources.notification_black_signal3;
                m_cache.Add("Signal_3", result);
                return result;
            }
        }
        public Image Signal_4
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.notification_black_signal4;
                // Caching 
                if (m_cache.ContainsKey("Signal_4"))
                    return m_cache["Signal_4"];
                var result = Properties.Resources.notification_black_signal4;
                m_cache.Add("Signal_4", result);
                return result;
            }
        }
        public Image Signal_5
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.notification_black_signal5;
                // Caching 
                if (m_cache.ContainsKey("Signal_5"))
                    return m_cache["Signal_5"];
                var result = Properties.Resources.notification_black_signal5;
                m_cache.Add("Signal_5", result);
                return result;
            }
        }
        /// <summary>
        /// Cloud and Sync follow the same pattern; each key must stay unique, since two properties
        /// sharing a key would return whichever image was cached first.
        /// </summary>
        public Image Cloud
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.notification_black_cloud;
                // Caching 
                if (m_cache.ContainsKey("Cloud"))
                    return m_cache["Cloud"];
                var result = Properties.Resources.notification_black_cloud;
                m_cache.Add("Cloud", result);
                return result;
            }
        }
        public Image Sync
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.notification_black_sync;
                // Caching 
                if (m_cache.ContainsKey("Sync"))
                    return m_cache["Sync"];
                var result = Properties.Resources.notification_black_sync;
                m_cache.Add("Sync", result);
                return result;
            }
        }
        /// <summary>
        /// Setting the flag before the check is what creates the dictionary; the getters rely on it
        /// existing whenever the flag is true.
        /// </summary>
        public NotificationImages()
        {
            m_useCaching = true;
            if (m_useCaching)
                m_cache = new Dictionary<string, Image>();
        }
    }
}
