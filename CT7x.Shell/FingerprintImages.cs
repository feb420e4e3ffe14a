/*
 * Serves the fingerprint screens' images from the project resources. Each image is kept in a
 * per-instance dictionary after its first read, so later reads return the same Image object. Every
 * property follows one pattern: with the caching switch off it returns the resource directly.
 * Otherwise it looks in the dictionary under a fixed key, and on a miss reads the resource, stores
 * it under that key and returns it. Keys here are the resource names, so each property owns a
 * distinct key. Nothing is loaded until a property is read, and nothing is ever removed from the
 * cache.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace CT7x.Shell
{
    public class FingerprintImages
    {
        /// <summary>
        /// Set to true by the constructor and not changed elsewhere in this class. Every getter
        /// tests it before touching m_cache, because the dictionary only exists when this is true.
        /// </summary>
        private bool m_useCaching;
        /// <summary>
        /// Maps a resource name to the Image read for it. Entries live as long as this instance and
        /// are shared by all callers, so an image disposed by one caller is the same object later
        /// readers receive.
        /// </summary>
        private Dictionary<string, Image> m_cache;
        /// <summary>
        /// Creates only the empty cache. No image is read until one of the properties is accessed.
        /// </summary>
        public FingerprintImages()
        {
            m_useCaching = true;
  
            if (m_useCaching)
            {
                m_cache = new Dictionary<string, Image>();
            }
        }

        public Image LeftHand
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.Left_Hand;
                }
                else
                {
                    // ContainsKey guards the Add below, which would throw on a key already
                    // present. Trace: the first read misses, reads Left_Hand, stores it and
                    // returns it, and a second read hits and returns that same instance.
                    if (m_cache.ContainsKey("Left_Hand"))
                    {
                        return m_cache["Left_Hand"];
                    }
                    else
                    {
                        // Read once here. The same reference is both stored and returned, so the
                        // first caller and every later caller hold one object.
                        var b = Properties.Resources.Left_Hand;
                        m_cache.Add("Left_Hand", b);
                        return b;
                    }
                }
            }
        }

        public Image RightHand
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.Right_Hand;
                }
                else
                {
                    // Same lookup as LeftHand, under its own key Right_Hand. If two properties
                    // shared a key, both would return whichever image was stored first.
                    if (m_cache.ContainsKey("Right_Hand"))
                    {
                        return m_cache["Right_Hand"];
                    }
                    else
                    {
                        var b = Properties.Resources.Right_Hand;
                        m_cache.Add("Right_Hand", b);
                        return b;
                    }
                }
            }
        }
        public Image Enroll0
        {
            get
            {
                if (!m_useCaching)
                {
                    // Resource and key are FingerPrint_Icon0, without the s used by the
                    // FingerPrint_Icons1 to FingerPrint_Icons4 resources that Enroll1 to Enroll4
                    // read.
                    return Properties.Resources.FingerPrint_Icon0;
                }
                else
                {
                    if (m_cache.ContainsKey("FingerPrint_Icon0"))
                    {
                        return m_cache["FingerPrint_Icon0"];
                    }
                    else
                    {
                        var b = Properties.Resources.FingerPrint_Icon0;
                        m_cache.Add("FingerPrint_Icon0", b);
                        return b;
                    }
                }
            }
        }
        public Image Enroll1
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.FingerPrint_Icons1;
                }
                else
                {
                    // Enroll1 to Enroll4 read FingerPrint_Icons1 to FingerPrint_Icons4 and cache
                    // each one under the same name as its resource.
                    if (m_cache.ContainsKey("FingerPrint_Icons1"))
                    {
                        return m_cache["FingerPrint_Icons1"];
                    }
                    else
                    {
                        var b = Properties.Resources.FingerPrint_Icons1;
                        m_cache.Add("FingerPrint_Icons1", b);
                        return b;
                    }
                }
            }
        }
        public Image Enroll2
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.FingerPrint_Icons2;
                }
                else
                {
                    if (m_cache.ContainsKey("FingerPrint_Icons2"))
                    {
                        return m_cache["FingerPrint_Icons2"];
                    }
                    else
                    {
                        var b = Properties.Resources.FingerPrint_Icons2;
                        m_cache.Add("FingerPrint_Icons2", b);
                        return b;
                    }
                }
            }
        }
        public Image Enroll3
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.FingerPrint_Icons3;
                }
                else
                {
                    if (m_cache.ContainsKey("FingerPrint_Icons3"))
                    {
                        return m_cache["FingerPrint_Icons3"];
                    }
                    else
                    {
                        var b = Properties.Resources.FingerPrint_Icons3;
                        m_cache.Add("FingerPrint_Icons3", b);
                        return b;
                    }
                }
            }
        }
        public Image Enroll4
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.FingerPrint_Icons4;
                }
                else
                {
                    if (m_cache.ContainsKey("FingerPrint_Icons4"))
                    {
                        return m_cache["FingerPrint_Icons4"];
                    }
                    else
                    {
                        var b = Properties.Resources.FingerPrint_Icons4;
                        m_cache.Add("FingerPrint_Icons4", b);
                        return b;
                    }
                }
            }
        }

        /// <summary>
        /// LargeGreen, LargeYellow and LargeRed read FingerPrint_Icon_Verified,
        /// FingerPrint_Icon_Average and FingerPrint_Icon_Poor, in that order, each keyed by its
        /// resource name.
        /// </summary>
        public Image LargeGreen
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.FingerPrint_Icon_Verified;
                }
                else
                {
                    if (m_cache.ContainsKey("FingerPrint_Icon_Verified"))
                    {
                        return m_cache["FingerPrint_Icon_Verified"];
                    }
                    else
                    {
                        var b = Properties.Resources.FingerPrint_Icon_Verified;
                        m_cache.Add("FingerPrint_Icon_Verified", b);
                        return b;
                    }
                }
            }
        }
        public Image LargeYellow
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.FingerPrint_Icon_Average;
                }
                else
                {
                    if (m_cache.ContainsKey("FingerPrint_Icon_Average"))
                    {
                        return m_cache["FingerPrint_Icon_Average"];
                    }
                    else
                    {
                        var b = Properties.Resources.FingerPrint_Icon_Average;
                        m_cache.Add("FingerPrint_Icon_Average", b);
                        return b;
                    }
                }
            }
        }
        public Image LargeRed
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.FingerPrint_Icon_Poor;
                }
                else
                {
                    if (m_cache.ContainsKey("FingerPrint_Icon_Poor"))
                    {
                        return m_cache["FingerPrint_Icon_Poor"];
                    }
                    else
                    {
                        var b = Properties.Resources.FingerPrint_Icon_Poor;
                        m_cache.Add("FingerPrint_Icon_Poor", b);
                        return b;
                    }
                }
            }
        }

        public Image ButtonFingerprintGreen
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.fingerprint_added_icon;
                }
                else
                {
                    // The key keeps the resource's lowercase spelling, fingerprint_added_icon.
                    // Dictionary string keys compare case-sensitively here, so the lookup and the
                    // Add must use exactly the same text.
                    if (m_cache.ContainsKey("fingerprint_added_icon"))
                    {
                        return m_cache["fingerprint_added_icon"];
                    }
                    else
                    {
                        var b = Properties.Resources.fingerprint_added_icon;
                        m_cache.Add("fingerprint_added_icon", b);
                        return b;
                    }
                }
            }
        }

        public Image ButtonFingerprintDarkGrey
        {
            get
            {
                if (!m_useCaching)
                {
                    // ButtonFingerprintDarkGrey reads the Add_Employee_Icon1 resource, and its
                    // cache key is that resource name, not the property name.
                    return Properties.Resources.Add_Employee_Icon1;
                }
                else
                {
                    if (m_cache.ContainsKey("Add_Employee_Icon1"))
                    {
                        return m_cache["Add_Employee_Icon1"];
                    }
                    else
                    {
                        var b = Properties.Resources.Add_Employee_Icon1;
                        m_cache.Add("Add_Employee_Icon1", b);
                        return b;
                    }
                }
            }
        }

        /// <summary>
        /// AddFingerprintUp and AddFingerprintDown read add_fingerprint_icon and
        /// add_fingerprint_icon_on under two distinct keys, so each caches its own image.
        /// </summary>
        public Image AddFingerprintUp
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.add_fingerprint_icon;
                }
                else
                {
                    if (m_cache.ContainsKey("add_fingerprint_icon"))
                    {
                        return m_cache["add_fingerprint_icon"];
                    }
                    else
                    {
                        var b = Properties.Resources.add_fingerprint_icon;
                        m_cache.Add("add_fingerprint_icon", b);
                        return b;
                    }
                }
            }
        }

        public Image AddFingerprintDown
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.add_fingerprint_icon_on;
                }
                else
                {
                    if (m_cache.ContainsKey("add_fingerprint_icon_on"))
                    {
                        return m_cache["add_fingerprint_icon_on"];
                    }
                    else
                    {
                        var b = Properties.Resources.add_fingerprint_icon_on;
                        m_cache.Add("add_fingerprint_icon_on", b);
                        return b;
                    }
                }
            }
        }

        public Image EnrollNext
        {
            get
            {
                if (!m_useCaching)
                {
                    return Properties.Resources.Enrollment_Arrow;
                }
                else
                {
                    if (m_cache.ContainsKey("Enrollment_Arrow"))
                    {
                        return m_cache["Enrollment_Arrow"];
                    }
                    else
                    {
                        // EnrollNext reads Enrollment_Arrow. As in every getter, the image is
                        // stored before it is returned, so even the first caller gets the instance
                        // that later calls see.
                        var b = Properties.Resources.Enrollment_Arrow;
                        m_cache.Add("Enrollment_Arrow", b);
                        return b;
                    }
                }
            }
        }
    }
}
