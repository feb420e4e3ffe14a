/*
 * Each image property reads a Resources image the first time it is asked for and stores it in a
 * dictionary under its own name. Later reads return the stored instance instead of reading the
 * resource again. The constructor turns caching on, so the direct path that returns Resources each
 * time is not taken. One instance of this class therefore owns one copy of each image it has
 * handed out.
 */
using System.Collections.Generic;
using System.Drawing;
using CT7x.Shell.Properties;

namespace CT7x.Shell
{
    /// <summary>
    /// Face-scan images: the employee face icons, the face-flow menu tiles and the
    /// select-transaction buttons and countdown. Each one is loaded from Resources on first read
    /// and kept in m_cache under its property name, so callers share one instance and must not
    /// dispose it.
    /// </summary>
    public class FaceIdImages
    {
        /// <summary>
        /// When false, every getter returns the Resources value directly and m_cache is never
        /// created.
        /// </summary>
        private bool m_useCaching;
        /// <summary>
        /// Filled lazily by the getters; each key is added only after ContainsKey has returned
        /// false, so no key is added twice.
        /// </summary>
        private Dictionary<string, Image> m_cache;

        public FaceIdImages()
        {
            m_useCaching = true;
            // The dictionary exists only when caching is on, and the getters touch it only in that
            // case, so they never read a null m_cache.
            if (m_useCaching)
            {
                m_cache = new Dictionary<string, Image>();
            }
        }

        /// <summary>
        /// Pattern for every getter: skip the cache when it is off; return the stored image on a
        /// hit; on a miss read the resource, store it and return it. A second read gives the same
        /// object.
        /// </summary>
        public Image FaceIconGreen { get { if (!m_useCaching) { return Resources.face_icon_green; } if (m_cache.ContainsKey("FaceIconGreen")) { return m_cache["FaceIconGreen"]; } var val = Resources.face_icon_green; m_cache.Add("FaceIconGreen", val); return val; } }
        public Image FaceIconGreen_Large { get { if (!m_useCaching) { return Resources.face_icon_green_large; } if (m_cache.ContainsKey("FaceIconGreen_Large")) { return m_cache["FaceIconGreen_Large"]; } var val = Resources.face_icon_green_large; m_cache.Add("FaceIconGreen_Large", val); return val; } }
        public Image AddUp { get { if (!m_useCaching) { return Resources.face_add_up; } if (m_cache.ContainsKey("AddUp")) { return m_cache["AddUp"]; } var val = Resources.face_add_up; m_cache.Add("AddUp", val); return val; } }
        public Image AddDown { get { if (!m_useCaching) { return Resources.face_add_down; } if (m_cache.ContainsKey("AddDown")) { return m_cache["AddDown"]; } var val = Resources.face_add_down; m_cache.Add("AddDown", val); return val; } }
        public Image Supervisor_On { get { if (!m_useCaching) { return Resources.face_supervisor_on; } if (m_cache.ContainsKey("Supervisor_On")) { return m_cache["Supervisor_On"]; } var val = Resources.face_supervisor_on; m_cache.Add("Supervisor_On", val); return val; } }
        public Image FaceScan_On { get { if (!m_useCaching) { return Resources.face_scan_on; } if (m_cache.ContainsKey("FaceScan_On")) { return m_cache["FaceScan_On"]; } var val = Resources.face_scan_on; m_cache.Add("FaceScan_On", val); return val; } }
        public Image PinEntry_On { get { if (!m_useCaching) { return Resources.face_pin_entry_on; } if (m_cache.ContainsKey("PinEntry_On")) { return m_cache["PinEntry_On"]; } var val = Resources.face_pin_entry_on; m_cache.Add("PinEntry_On", val); return val; } }
        public Image Settings_On { get { if (!m_useCaching) { return Resources.face_settings_on; } if (m_cache.ContainsKey("Settings_On")) { return m_cache["Settings_On"]; } var val = Resources.face_settings_on; m_cache.Add("Settings_On", val); return val; } }
        /// <summary>
        /// Each getter's key must be unique to it; two getters sharing a key would both return
        /// whichever image was read first.
        /// </summary>
        public Image SelectTrans_ClockIn { get { if (!m_useCaching) { return Resources.select_trans_clockin; } if (m_cache.ContainsKey("SelectTrans_ClockIn")) { return m_cache["SelectTrans_ClockIn"]; } var val = Resources.select_trans_clockin; m_cache.Add("SelectTrans_ClockIn", val); return val; } }
        public Image SelectTrans_VTotals { get { if (!m_useCaching) { return Resources.select_trans_vtotals; } if (m_cache.ContainsKey("SelectTrans_VTotals")) { return m_cache["SelectTrans_VTotals"]; } var val = Resources.select_trans_vtotals; m_cache.Add("SelectTrans_VTotals", val); return val; } }
        public Image SelectTrans_Transfer { get { if (!m_useCaching) { return Resources.select_trans_transfer; } if (m_cache.ContainsKey("SelectTrans_Transfer")) { return m_cache["SelectTrans_Transfer"]; } var val = Resources.select_trans_transfer; m_cache.Add("SelectTrans_Transfer", val); return val; } }
        public Image SelectTrans_Amount { get { if (!m_useCaching) { return Resources.select_trans_amount; } if (m_cache.ContainsKey("SelectTrans_Amount")) { return m_cache["SelectTrans_Amount"]; } var val = Resources.select_trans_amount; m_cache.Add("SelectTrans_Amount", val); return val; } }
        /// <summary>
        /// The countdown pictures of the select-transaction screen ("2 sec", then "1 sec").
        /// </summary>
        public Image SelectTrans_2Sec { get { if (!m_useCaching) { return Resources.select_trans_2sec; } if (m_cache.ContainsKey("SelectTrans_2Sec")) { return m_cache["SelectTrans_2Sec"]; } var val = Resources.select_trans_2sec; m_cache.Add("SelectTrans_2Sec", val); return val; } }
        /// <summary>
        /// Follows the same load-once pattern under its own key, so repeated countdown frames reuse
        /// one image.
        /// </summary>
        public Image SelectTrans_1Sec { get { if (!m_useCaching) { return Resources.select_trans_1sec; } if (m_cache.ContainsKey("SelectTrans_1Sec")) { return m_cache["SelectTrans_1Sec"]; } var val = Resources.select_trans_1sec; m_cache.Add("SelectTrans_1Sec", val); return val; } }
    }
}
