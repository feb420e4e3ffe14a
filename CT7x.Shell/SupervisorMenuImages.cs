/*
 * Serves the supervisor menu images from the project's resources through read-only properties that
 * share one dictionary cache. Each getter returns the resource directly when caching is off;
 * otherwise it returns the Image stored under its own key, or reads the resource, stores it and
 * returns it, so repeated reads on one instance give the same object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CT7x.Shell
{
    public class SupervisorMenuImages
    {
        /// <summary>
        /// Set true by the constructor, which creates m_cache only in that case; getters check it
        /// before touching the cache.
        /// </summary>
        private bool m_useCaching;
        private Dictionary<String, Image> m_cache;
        public Image Punches
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.super_menu_punches_up;
                // Keys are per property, so Punches and PunchesDown each cache their own image,
                // the up and down resource respectively.
                if (m_cache.ContainsKey("Punches"))
                    return m_cache["Punches"];
                var result = Properties.Resources.super_menu_punches_up;
                m_cache.Add("Punches", result);
                return result;
            }
        }
        public Image PunchesDown
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.super_menu_punches_down;
                if (m_cache.ContainsKey("PunchesDown"))
                    return m_cache["PunchesDown"];
                var result = Properties.Resources.super_menu_punches_down;
                m_cache.Add("PunchesDown", result);
                return result;
            }
        }
        /// <summary>
        /// Totals, Messaging, Lockout and Settings each store their image under their own key, so
        /// each has its own cache entry.
        /// </summary>
        public Image Totals
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.super_menu_punches_up;
                if (m_cache.ContainsKey("Totals"))
                    return m_cache["Totals"];
                var result = Properties.Resources.super_menu_punches_up;
                m_cache.Add("Totals", result);
                return result;
            }
        }
        public Image Messaging
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.super_menu_punches_up;
                if (m_cache.ContainsKey("Messaging"))
                    return m_cache["Messaging"];
                var result = Properties.Resources.super_menu_punches_up;
                m_cache.Add("Messaging", result);
                return result;
            }
        }
        public Image Lockout
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.super_menu_punches_up;
                if (m_cache.ContainsKey("Lockout"))
                    return m_cache["Lockout"];
                var result = Properties.Resources.super_menu_punches_up;
                m_cache.Add("Lockout", result);
                return result;
            }
        }
        public Image Settings
        {
            get
            {
                if (!m_useCaching)
                    return Properties.Resources.super_menu_punches_up;
                if (m_cache.ContainsKey("Settings"))
                    return m_cache["Settings"];
                var result = Properties.Resources.super_menu_punches_up;
                m_cache.Add("Settings", result);
                return result;
            }
        }
        /// <summary>
        /// Caching is switched on here and the dictionary created in the same step; with the flag
        /// false the getters would read resources on every call.
        /// </summary>
        public SupervisorMenuImages()
        {
            m_useCaching = true;
            if (m_useCaching)
                m_cache = new Dictionary<string, Image>();
        }
    }
}
