/*
 * Groups the shell's images into themed sets. It serves connection-mode, alert and back-button
 * images from the project resources with lazy per-instance caching. Images builds one object per
 * group in its constructor and exposes them through properties with private setters, so the groups
 * stay fixed for the life of the Images object. Each group shown here keeps its own dictionary,
 * filled on the first read of a property and used for later reads, so repeated reads give the same
 * Image object. Unlike FingerprintImages, these groups key their caches by property name rather
 * than by resource name.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace CT7x.Shell
{
    /// <summary>
    /// Root container. One Images instance owns one cache per group, and a second Images instance
    /// would load and hold its own copies.
    /// </summary>
    public class Images
    {
        /// <summary>
        /// Every group is created here, eagerly. For the groups in this file that only allocates an
        /// empty dictionary, so no image is read until one of its properties is used.
        /// </summary>
        public Images()
        {
            General = new GeneralImages();
            Watermarks = new WatermarkImages();
            Tiles = new TileImages();
            Menus = new MenuImages();
            Notification = new NotificationImages();
            Back = new BackImages();
            SupervisorMenu = new SupervisorMenuImages();
            Settings = new SettingsImages();
            Alerts = new AlertImages();
            Connection = new ConnectionImages();
            Fingerprints = new FingerprintImages();            
            FaceIds = new FaceIdImages();
        }

        /// <summary>
        /// The setters are private, so each group is assigned only by the constructor. Callers can
        /// keep a group reference and go on getting its cached images.
        /// </summary>
        public GeneralImages General { get; private set; }
        public WatermarkImages Watermarks { get; private set; }
        public TileImages Tiles { get; private set; }
        public MenuImages Menus { get; private set; }
        public NotificationImages Notification { get; private set; }
        public BackImages Back { get; private set; }
        public SupervisorMenuImages SupervisorMenu { get; private set; }
        public SettingsImages Settings { get; private set; }
        public AlertImages Alerts { get; private set; }
        public ConnectionImages Connection { get; private set; }
        public FingerprintImages Fingerprints { get; private set; }
        public FaceIdImages FaceIds { get; private set; }

    }

    /// <summary>
    /// Images for the local and online choices, each in a selected and a not-selected form.
    /// </summary>
    public class ConnectionImages
    {
        /// <summary>
        /// Set to true by the constructor and not changed elsewhere here. m_cache exists only when
        /// this is true, which is why each getter tests it first.
        /// </summary>
        private bool m_useCaching;
        /// <summary>
        /// Keyed by property name, for example LocalSelected for the local_selected resource. Each
        /// group has its own dictionary, so the same key in two groups would not collide.
        /// </summary>
        private Dictionary<string, Image> m_cache;
        public ConnectionImages()
        {
            m_useCaching = true;
            if (m_useCaching)
            {
                m_cache = new Dictionary<string, Image>();
            }
        }
        public Image LocalSelected
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.local_selected;
                }
                else
                {
                    // On a miss the resource is read once, stored under the key and returned. The
                    // ContainsKey test keeps Add from throwing on a second read. Trace: the first
                    // read misses and stores local_selected, and every later read returns that
                    // stored object.
                    if (m_cache.ContainsKey("LocalSelected"))
                    {
                        return m_cache["LocalSelected"];
                    }
                    else
                    {
                        var b = Properties.Resources.local_selected;
                        m_cache.Add("LocalSelected", b);
                        return b;
                    }
                }
            }
        }

        public Image LocalNotSelected
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.local_unselected;
                }
                else
                {
                    // local_unselected is cached under LocalNotSelected. This key must stay
                    // different from LocalSelected, or the two properties would hand back one
                    // shared image.
                    if (m_cache.ContainsKey("LocalNotSelected"))
                    {
                        return m_cache["LocalNotSelected"];
                    }
                    else
                    {
                        var b = Properties.Resources.local_unselected;
                        m_cache.Add("LocalNotSelected", b);
                        return b;
                    }
                }
            }
        }

        public Image OnlineSelected
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.online_selected;
                }
                else
                {
                    // OnlineSelected and OnlineNotSelected map to online_selected and
                    // online_unselected and follow the same lookup, with their property names as
                    // keys.
                    if (m_cache.ContainsKey("OnlineSelected"))
                    {
                        return m_cache["OnlineSelected"];
                    }
                    else
                    {
                        var b = Properties.Resources.online_selected;
                        m_cache.Add("OnlineSelected", b);
                        return b;
                    }
                }
            }
        }

        public Image OnlineNotSelected
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.online_unselected;
                }
                else
                {
                    if (m_cache.ContainsKey("OnlineNotSelected"))
                    {
                        return m_cache["OnlineNotSelected"];
                    }
                    else
                    {
                        var b = Properties.Resources.online_unselected;
                        m_cache.Add("OnlineNotSelected", b);
                        return b;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Images for confirmations, errors and warnings. Each property reads one resource and caches
    /// it under the property's own name.
    /// </summary>
    public class AlertImages
    {
        private bool m_useCaching;
        private Dictionary<string, Image> m_cache;
        public AlertImages()
        {
            m_useCaching = true;
            if (m_useCaching)
            {
                m_cache = new Dictionary<string, Image>();
            }
        }

        public Image AudioConfirm
        {
            get 
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.alert_audio_green;
                }
                else
                {
                    // AudioConfirm and TextConfirm read alert_audio_green and alert_text_green. On
                    // a first read each one stores its image before returning it.
                    if (m_cache.ContainsKey("AudioConfirm"))
                    {
                        return m_cache["AudioConfirm"];
                    }
                    else
                    {
                        var b = Properties.Resources.alert_audio_green;
                        m_cache.Add("AudioConfirm", b);
                        return b;
                    }
                }
            }
        }

        public Image TextConfirm
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.alert_text_green;
                }
                else
                {
                    if (m_cache.ContainsKey("TextConfirm"))
                    {
                        return m_cache["TextConfirm"];
                    }
                    else
                    {
                        var b = Properties.Resources.alert_text_green;
                        m_cache.Add("TextConfirm", b);
                        return b;
                    }
                }
            }
        }

        public Image RedError
        {
            get 
            {
                if (!m_useCaching)
                {
                    // RedError reads error_icon. YellowExclamation and RedExclamation below read
                    // alert_icon and alert_red.
                    return Properties.Resources.error_icon;
                }
                else
                {
                    if (m_cache.ContainsKey("RedError"))
                    {
                        return m_cache["RedError"];
                    }
                    else
                    {
                        var b = Properties.Resources.error_icon;
                        m_cache.Add("RedError", b);
                        return b;
                    }
                }
            }
        }

        public Image YellowExclamation
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.alert_icon;
                }
                else
                {
                    if (m_cache.ContainsKey("YellowExclamation"))
                    {
                        return m_cache["YellowExclamation"];
                    }
                    else
                    {
                        var b = Properties.Resources.alert_icon;
                        m_cache.Add("YellowExclamation", b);
                        return b;
                    }
                }
            }
        }

        public Image RedExclamation
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.alert_red;
                }
                else
                {
                    if (m_cache.ContainsKey("RedExclamation"))
                    {
                        return m_cache["RedExclamation"];
                    }
                    else
                    {
                        var b = Properties.Resources.alert_red;
                        m_cache.Add("RedExclamation", b);
                        return b;
                    }
                }
            }
        }

        public Image GreenCheck
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.check_green;
                }
                else
                {
                    // GreenCheck reads check_green and is cached under GreenCheck, so every later
                    // read returns the first Image object loaded.
                    if (m_cache.ContainsKey("GreenCheck"))
                    {
                        return m_cache["GreenCheck"];
                    }
                    else
                    {
                        var b = Properties.Resources.check_green;
                        m_cache.Add("GreenCheck", b);
                        return b;
                    }
                }
            }
        }

        public Image WiFiError
        {
            get
            {
                if (!m_useCaching)
                {
                    // WiFiError reads wifi_error_icon.
                    return Properties.Resources.wifi_error_icon;
                }
                else
                {
                    if (m_cache.ContainsKey("WiFiError"))
                    {
                        return m_cache["WiFiError"];
                    }
                    else
                    {
                        var b = Properties.Resources.wifi_error_icon;
                        m_cache.Add("WiFiError", b);
                        return b;
                    }
                }
            }
        }

        public Image SyncRed
        {
            get
            {
                if (!m_useCaching)
                {
                    // SyncRed reads the syncing resource and caches it under the key SyncRed.
                    return Properties.Resources.syncing;
                }
                else
                {
                    if (m_cache.ContainsKey("SyncRed"))
                    {
                        return m_cache["SyncRed"];
                    }
                    else
                    {
                        var b = Properties.Resources.syncing;
                        m_cache.Add("SyncRed", b);
                        return b;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Header back-button images with an Up and a Down form for each of black, green, red and
    /// yellow. They are read from header_back_&lt;color&gt;_up and header_back_&lt;color&gt;_down.
    /// </summary>
    public class BackImages
    {
        private bool m_useCaching;
        private Dictionary<string, Image> m_cache;
        public BackImages()
        {
            m_useCaching = true;
            if (m_useCaching)
            {
                m_cache = new Dictionary<string, Image>();
            }
        }

        public Image BlackUp
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.header_back_black_up;
                }
                else
                {
                    // Each colour-and-form pair has its own key, such as BlackUp and BlackDown, so
                    // the eight properties keep eight separate cache entries.
                    if (m_cache.ContainsKey("BlackUp"))
                    {
                        return m_cache["BlackUp"];
                    }
                    else
                    {
                        // The stored reference and the returned one are the same object. A caller
                        // that disposes it leaves a disposed image in the cache for later reads.
                        var b = Properties.Resources.header_back_black_up;
                        m_cache.Add("BlackUp", b);
                        return b;
                    }
                }
            }
        }
        public Image BlackDown
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.header_back_black_down;
                }
                else
                {
                    if (m_cache.ContainsKey("BlackDown"))
                    {
                        return m_cache["BlackDown"];
                    }
                    else
                    {
                        var b = Properties.Resources.header_back_black_down;
                        m_cache.Add("BlackDown", b);
                        return b;
                    }
                }
            }
        }
        public Image GreenUp
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.header_back_green_up;
                }
                else
                {
                    if (m_cache.ContainsKey("GreenUp"))
                    {
                        return m_cache["GreenUp"];
                    }
                    else
                    {
                        var b = Properties.Resources.header_back_green_up;
                        m_cache.Add("GreenUp", b);
                        return b;
                    }
                }
            }
        }
        public Image GreenDown
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.header_back_green_down;
                }
                else
                {
                    if (m_cache.ContainsKey("GreenDown"))
                    {
                        return m_cache["GreenDown"];
                    }
                    else
                    {
                        var b = Properties.Resources.header_back_green_down;
                        m_cache.Add("GreenDown", b);
                        return b;
                    }
                }
            }
        }
        public Image RedUp
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.header_back_red_up;
                }
                else
                {
                    if (m_cache.ContainsKey("RedUp"))
                    {
                        return m_cache["RedUp"];
                    }
                    else
                    {
                        var b = Properties.Resources.header_back_red_up;
                        m_cache.Add("RedUp", b);
                        return b;
                    }
                }
            }
        }
        public Image RedDown
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.header_back_red_down;
                }
                else
                {
                    if (m_cache.ContainsKey("RedDown"))
                    {
                        return m_cache["RedDown"];
                    }
                    else
                    {
                        var b = Properties.Resources.header_back_red_down;
                        m_cache.Add("RedDown", b);
                        return b;
                    }
                }
            }
        }

        public Image YellowUp
        {
            get
            {
                // YellowUp and YellowDown follow the same pattern as the other colours, keyed
                // YellowUp and YellowDown.
                if (!m_useCaching)
                {
                    return Properties.Resources.header_back_yellow_up;
                }
                else
                {
                    if (m_cache.ContainsKey("YellowUp"))
                    {
                        return m_cache["YellowUp"];
                    }
                    else
                    {
                        var b = Properties.Resources.header_back_yellow_up;
                        m_cache.Add("YellowUp", b);
                        return b;
                    }
                }
            }
        }
        public Image YellowDown
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.header_back_yellow_down;
                }
                else
                {
                    if (m_cache.ContainsKey("YellowDown"))
                    {
                        return m_cache["YellowDown"];
                    }
                    else
                    {
                        var b = Properties.Resources.header_back_yellow_down;
                        m_cache.Add("YellowDown", b);
                        return b;
                    }
                }
            }
        }


    }
}
