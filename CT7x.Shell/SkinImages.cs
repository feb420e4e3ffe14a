/*
 * Exposes the application's embedded images, read from the generated Resources class, as
 * properties grouped into five classes by screen area. Three of the classes, for settings, general
 * and tile images, share one pattern: each getter looks up a string key in a per-instance
 * dictionary, reads the resource only on the first miss, stores it and from then on returns the
 * stored object. The menu and watermark classes read the Resources property on every access
 * instead. No class depends on another; callers create an instance and read properties in any
 * order, with no setup call beyond the constructor.
 */
using System.Collections.Generic;
using System.Drawing;
using CT7x.Shell.Properties;

namespace CT7x.Shell
{
    /// <summary>
    /// Supplies the ten images of the settings screens; every getter follows the lookup, load and
    /// store sequence traced on EditUp below, so each image is read from Resources at most once per
    /// instance.
    /// </summary>
    public class SettingsImages
    {
        /// <summary>
        /// Set once in the constructor and never changed afterwards; every getter tests it before
        /// touching m_cache, which is what keeps a null dictionary from being read when the flag is
        /// false.
        /// </summary>
        private bool m_useCaching;
        /// <summary>
        /// Maps a property's own name to the image first returned for it; it starts empty and grows
        /// by one entry per distinct property read, so it holds at most ten entries here. It
        /// belongs to one instance, so two SettingsImages objects keep separate stores and only a
        /// shared instance shares cached images.
        /// </summary>
        private Dictionary<string, Image> m_cache;

        /// <summary>
        /// Runs before any getter can be called and fixes, for the life of the instance, whether
        /// the getters go through the dictionary.
        /// </summary>
        public SettingsImages()
        {
            // Caching is switched on unconditionally, so the branch below always runs and m_cache
            // is never null after construction.
            m_useCaching = true;

            // The dictionary is created only when caching is on; a false flag leaves m_cache null,
            // and the getters stay correct only because they return through the flag check first.
            if (m_useCaching)
            {
                m_cache= new Dictionary<string,Image>();
            }
        }

        /// <summary>
        /// Example: the first read finds no "EditUp" key, loads Resources.settings_edit_up, adds it
        /// and returns it; the second read finds the key and returns that same object without
        /// consulting Resources. Because every caller gets that one Image, disposing it would
        /// affect everyone reading it later. ContainsKey runs before Add, so Add never meets an
        /// existing key when reads happen one after another. If the resource read yields null, null
        /// is stored and returned on later reads too.
        /// </summary>
        public Image EditUp { get { if (!m_useCaching) { return Resources.settings_edit_up; } if (m_cache.ContainsKey("EditUp")) { return m_cache["EditUp"]; } var val = Resources.settings_edit_up; m_cache.Add("EditUp", val); return val; } }
        /// <summary>
        /// The key string is written separately from the property name; copying a getter without
        /// changing both the key and the resource would make two properties return whichever image
        /// was stored under that key first.
        /// </summary>
        public Image EditDown { get { if (!m_useCaching) { return Resources.settings_edit_down; } if (m_cache.ContainsKey("EditDown")) { return m_cache["EditDown"]; } var val = Resources.settings_edit_down; m_cache.Add("EditDown", val); return val; } }
        public Image DeleteUp { get { if (!m_useCaching) { return Resources.settings_delete_up; } if (m_cache.ContainsKey("DeleteUp")) { return m_cache["DeleteUp"]; } var val = Resources.settings_delete_up; m_cache.Add("DeleteUp", val); return val; } }
        public Image DeleteDown { get { if (!m_useCaching) { return Resources.settings_delete_down; } if (m_cache.ContainsKey("DeleteDown")) { return m_cache["DeleteDown"]; } var val = Resources.settings_delete_down; m_cache.Add("DeleteDown", val); return val; } }
        public Image DeleteDisabled { get { if (!m_useCaching) { return Resources.settings_delete_disabled; } if (m_cache.ContainsKey("DeleteDisabled")) { return m_cache["DeleteDisabled"]; } var val = Resources.settings_delete_disabled; m_cache.Add("DeleteDisabled", val); return val; } }

        public Image DisableUp { get { if (!m_useCaching) { return Resources.settings_disable_up; } if (m_cache.ContainsKey("DisableUp")) { return m_cache["DisableUp"]; } var val = Resources.settings_disable_up; m_cache.Add("DisableUp", val); return val; } }
        public Image DisableDown { get { if (!m_useCaching) { return Resources.settings_disable_down; } if (m_cache.ContainsKey("DisableDown")) { return m_cache["DisableDown"]; } var val = Resources.settings_disable_down; m_cache.Add("DisableDown", val); return val; } }
        
        public Image EnableUp { get { if (!m_useCaching) { return Resources.settings_enable_up; } if (m_cache.ContainsKey("EnableUp")) { return m_cache["EnableUp"]; } var val = Resources.settings_enable_up; m_cache.Add("EnableUp", val); return val; } }
        public Image EnableDown { get { if (!m_useCaching) { return Resources.settings_enable_down; } if (m_cache.ContainsKey("EnableDown")) { return m_cache["EnableDown"]; } var val = Resources.settings_enable_down; m_cache.Add("EnableDown", val); return val; } }
        
        public Image PresentBadge { get { if (!m_useCaching) { return Resources.settings_present_badge; } if (m_cache.ContainsKey("PresentBadge")) { return m_cache["PresentBadge"]; } var val = Resources.settings_present_badge; m_cache.Add("PresentBadge", val); return val; } }
    }

    /// <summary>
    /// Holds twenty-five general-purpose images, such as portraits, arrows, add buttons and status
    /// icons, behind the same flag-then-dictionary lookup as SettingsImages, with a dictionary of
    /// its own.
    /// </summary>
    public class GeneralImages
    {
        private bool m_useCaching;
        private Dictionary<string, Image> m_cache;

        /// <summary>
        /// Same initialisation as SettingsImages: caching is forced on and the empty dictionary is
        /// created here, before any getter can run.
        /// </summary>
        public GeneralImages()
        {
            m_useCaching = true;
            if (m_useCaching)
            {
                m_cache= new Dictionary<string,Image>();
            }
        }

        /// <summary>
        /// Keys here are the property names, independent of the resource names, so ErrorPortrait134
        /// is stored under "ErrorPortrait134" while loading Resources.employee_error_134.
        /// </summary>
        public Image ErrorPortrait134 { get { if (!m_useCaching) { return Resources.employee_error_134; } if (m_cache.ContainsKey("ErrorPortrait134")) { return m_cache["ErrorPortrait134"]; } var val = Resources.employee_error_134; m_cache.Add("ErrorPortrait134", val); return val; } }
        public Image UnknownPortrait134 { get { if (!m_useCaching) { return Resources.employee_unknown_134; } if (m_cache.ContainsKey("UnknownPortrait134")) { return m_cache["UnknownPortrait134"]; } var val = Resources.employee_unknown_134; m_cache.Add("UnknownPortrait134", val); return val; } }
        public Image UnknownPortrait64 { get { if (!m_useCaching) { return Resources.employee_unknown_64; } if (m_cache.ContainsKey("UnknownPortrait64")) { return m_cache["UnknownPortrait64"]; } var val = Resources.employee_unknown_64; m_cache.Add("UnknownPortrait64", val); return val; } }
        /// <summary>
        /// The Delete, DeleteUp and DeleteDown keys also appear in SettingsImages, but since each
        /// class owns its dictionary they never collide; here they load the pin_back family of
        /// resources.
        /// </summary>
        public Image Delete { get { if (!m_useCaching) { return Resources.pin_back; } if (m_cache.ContainsKey("Delete")) { return m_cache["Delete"]; } var val = Resources.pin_back; m_cache.Add("Delete", val); return val; } }
        public Image DeleteUp { get { if (!m_useCaching) { return Resources.pin_back_up; } if (m_cache.ContainsKey("DeleteUp")) { return m_cache["DeleteUp"]; } var val = Resources.pin_back_up; m_cache.Add("DeleteUp", val); return val; } }
        public Image DeleteDown { get { if (!m_useCaching) { return Resources.pin_back_down; } if (m_cache.ContainsKey("DeleteDown")) { return m_cache["DeleteDown"]; } var val = Resources.pin_back_down; m_cache.Add("DeleteDown", val); return val; } }
        /// <summary>
        /// The property name and resource name diverge here: NextOnBlack loads Resources.next_up
        /// and PreviousOnBlack loads previous_up, so pointing a property at another resource means
        /// editing the getter body, not its key.
        /// </summary>
        public Image NextOnBlack { get { if (!m_useCaching) { return Resources.next_up; } if (m_cache.ContainsKey("NextOnBlack")) { return m_cache["NextOnBlack"]; } var val = Resources.next_up; m_cache.Add("NextOnBlack", val); return val; } }
        public Image PreviousOnBlack { get { if (!m_useCaching) { return Resources.previous_up; } if (m_cache.ContainsKey("PreviousOnBlack")) { return m_cache["PreviousOnBlack"]; } var val = Resources.previous_up; m_cache.Add("PreviousOnBlack", val); return val; } }
        public Image NextOnTheme { get { if (!m_useCaching) { return Resources.right_on_theme; } if (m_cache.ContainsKey("NextOnTheme")) { return m_cache["NextOnTheme"]; } var val = Resources.right_on_theme; m_cache.Add("NextOnTheme", val); return val; } }
        public Image PreviousOnTheme { get { if (!m_useCaching) { return Resources.left_on_theme; } if (m_cache.ContainsKey("PreviousOnTheme")) { return m_cache["PreviousOnTheme"]; } var val = Resources.left_on_theme; m_cache.Add("PreviousOnTheme", val); return val; } }
        public Image UpOnTheme { get { if (!m_useCaching) { return Resources.up_on_theme; } if (m_cache.ContainsKey("UpOnTheme")) { return m_cache["UpOnTheme"]; } var val = Resources.up_on_theme; m_cache.Add("UpOnTheme", val); return val; } }
        public Image DownOnTheme { get { if (!m_useCaching) { return Resources.down_on_theme; } if (m_cache.ContainsKey("DownOnTheme")) { return m_cache["DownOnTheme"]; } var val = Resources.down_on_theme; m_cache.Add("DownOnTheme", val); return val; } }
        public Image UpOnBlack { get { if (!m_useCaching) { return Resources.up_on_black; } if (m_cache.ContainsKey("UpOnBlack")) { return m_cache["UpOnBlack"]; } var val = Resources.up_on_black; m_cache.Add("UpOnBlack", val); return val; } }
        public Image DownOnBlack { get { if (!m_useCaching) { return Resources.down_on_black; } if (m_cache.ContainsKey("DownOnBlack")) { return m_cache["DownOnBlack"]; } var val = Resources.down_on_black; m_cache.Add("DownOnBlack", val); return val; } }
        public Image AddOnBlack { get { if (!m_useCaching) { return Resources.add_on_black; } if (m_cache.ContainsKey("AddOnBlack")) { return m_cache["AddOnBlack"]; } var val = Resources.add_on_black; m_cache.Add("AddOnBlack", val); return val; } }
        public Image AddGreyOnBlack { get { if (!m_useCaching) { return Resources.add_grey_on_black; } if (m_cache.ContainsKey("AddGreyOnBlack")) { return m_cache["AddGreyOnBlack"]; } var val = Resources.add_grey_on_black; m_cache.Add("AddGreyOnBlack", val); return val; } }
        public Image AddOnTheme { get { if (!m_useCaching) { return Resources.add_on_theme; } if (m_cache.ContainsKey("AddOnTheme")) { return m_cache["AddOnTheme"]; } var val = Resources.add_on_theme; m_cache.Add("AddOnTheme", val); return val; } }
        public Image AddOnGrey { get { if (!m_useCaching) { return Resources.add_on_grey; } if (m_cache.ContainsKey("AddOnGrey")) { return m_cache["AddOnGrey"]; } var val = Resources.add_on_grey; m_cache.Add("AddOnGrey", val); return val; } }
        public Image UpGreyOnBlack { get { if (!m_useCaching) { return Resources.up_grey_on_black; } if (m_cache.ContainsKey("UpGreyOnBlack")) { return m_cache["UpGreyOnBlack"]; } var val = Resources.up_grey_on_black; m_cache.Add("UpGreyOnBlack", val); return val; } }
        public Image DownGreyOnBlack { get { if (!m_useCaching) { return Resources.down_grey_on_black; } if (m_cache.ContainsKey("DownGreyOnBlack")) { return m_cache["DownGreyOnBlack"]; } var val = Resources.down_grey_on_black; m_cache.Add("DownGreyOnBlack", val); return val; } }
        /// <summary>
        /// Error and Alert use short keys; any new getter needs a key not already used in this
        /// class, or ContainsKey would hand back the other property's stored image.
        /// </summary>
        public Image Error { get { if (!m_useCaching) { return Resources.error_icon; } if (m_cache.ContainsKey("Error")) { return m_cache["Error"]; } var val = Resources.error_icon; m_cache.Add("Error", val); return val; } }
        public Image Alert { get { if (!m_useCaching) { return Resources.alert_icon; } if (m_cache.ContainsKey("Alert")) { return m_cache["Alert"]; } var val = Resources.alert_icon; m_cache.Add("Alert", val); return val; } }
        public Image WiFiOnGreen { get { if (!m_useCaching) { return Resources.wifi_green; } if (m_cache.ContainsKey("WiFiOnGreen")) { return m_cache["WiFiOnGreen"]; } var val = Resources.wifi_green; m_cache.Add("WiFiOnGreen", val); return val; } }
        public Image PunchIn { get { if (!m_useCaching) { return Resources.in_icon; } if (m_cache.ContainsKey("PunchIn")) { return m_cache["PunchIn"]; } var val = Resources.in_icon; m_cache.Add("PunchIn", val); return val; } }
        /// <summary>
        /// As with every getter in this class, the second and later reads of PunchOut return the
        /// object stored on the first read.
        /// </summary>
        public Image PunchOut { get { if (!m_useCaching) { return Resources.out_icon; } if (m_cache.ContainsKey("PunchOut")) { return m_cache["PunchOut"]; } var val = Resources.out_icon; m_cache.Add("PunchOut", val); return val; } }
    }

    /// <summary>
    /// Exposes six menu images; the constructor prepares the same flag and dictionary as the other
    /// classes, but these getters return the Resources property directly, so each access reads
    /// Resources again and nothing is stored.
    /// </summary>
    public class MenuImages
    {
        private bool m_useCaching;
        private Dictionary<string, Image> m_cache;

        public MenuImages()
        {
            m_useCaching = true;
            if (m_useCaching)
            {
                m_cache= new Dictionary<string,Image>();
            }
        }

        /// <summary>
        /// Returns Resources.menu_logo with no lookup; whether repeated reads yield the same object
        /// depends entirely on the Resources class.
        /// </summary>
        public Image CompanyLogo { get { return Resources.menu_logo; } }
        public Image Settings { get { return Resources.menu_gear; } }
        public Image Supervisor { get { return Resources.menu_supervisor; } }
        public Image Enroll { get { return Resources.Enroll_Icon; } }
        public Image FaceEnrollOff { get { return Resources.menu_face_enroll_off; } }
        public Image PinEntryOff { get { return Resources.menu_pin_entry_off; } }
    }

    /// <summary>
    /// Provides thirteen tile images using the same per-instance store as SettingsImages, so a tile
    /// image is loaded at most once per TileImages object.
    /// </summary>
    public class TileImages
    {
        private bool m_useCaching;
        private Dictionary<string, Image> m_cache;

        /// <summary>
        /// m_useCaching is forced to true, so m_cache is always created before the first getter
        /// call.
        /// </summary>
        public TileImages()
        {
            m_useCaching = true;
            if (m_useCaching)
            {
                m_cache= new Dictionary<string,Image>();
            }
        }

        /// <summary>
        /// Example: reading Amounts twice yields one "Amounts" entry in m_cache and the same Image
        /// object both times; reading Transfer next adds a second entry.
        /// </summary>
        public Image Amounts { get { if (!m_useCaching) { return Resources.home_amounts; } if (m_cache.ContainsKey("Amounts")) { return m_cache["Amounts"]; } var val = Resources.home_amounts; m_cache.Add("Amounts", val); return val; } }
        public Image Transfer { get { if (!m_useCaching) { return Resources.home_transfer; } if (m_cache.ContainsKey("Transfer")) { return m_cache["Transfer"]; } var val = Resources.home_transfer; m_cache.Add("Transfer", val); return val; } }
        public Image ClockIn { get { if (!m_useCaching) { return Resources.home_clockin; } if (m_cache.ContainsKey("ClockIn")) { return m_cache["ClockIn"]; } var val = Resources.home_clockin; m_cache.Add("ClockIn", val); return val; } }
        public Image Totals { get { if (!m_useCaching) { return Resources.home_totals; } if (m_cache.ContainsKey("Totals")) { return m_cache["Totals"]; } var val = Resources.home_totals; m_cache.Add("Totals", val); return val; } }
        public Image EmployeeLockout { get { if (!m_useCaching) { return Resources.employee_lockout; } if (m_cache.ContainsKey("EmployeeLockout")) { return m_cache["EmployeeLockout"]; } var val = Resources.employee_lockout; m_cache.Add("EmployeeLockout", val); return val; } }
        public Image EmployeeMessaging { get { if (!m_useCaching) { return Resources.employee_messaging; } if (m_cache.ContainsKey("EmployeeMessaging")) { return m_cache["EmployeeMessaging"]; } var val = Resources.employee_messaging; m_cache.Add("EmployeeMessaging", val); return val; } }
        /// <summary>
        /// EmployeePunches is keyed by its property name but loads Resources.punches_icon_blue.
        /// </summary>
        public Image EmployeePunches { get { if (!m_useCaching) { return Resources.punches_icon_blue; } if (m_cache.ContainsKey("EmployeePunches")) { return m_cache["EmployeePunches"]; } var val = Resources.punches_icon_blue; m_cache.Add("EmployeePunches", val); return val; } }
        public Image EmployeeTotals { get { if (!m_useCaching) { return Resources.employee_totals; } if (m_cache.ContainsKey("EmployeeTotals")) { return m_cache["EmployeeTotals"]; } var val = Resources.employee_totals; m_cache.Add("EmployeeTotals", val); return val; } }
        public Image SettingsBadge { get { if (!m_useCaching) { return Resources.settings_badge; } if (m_cache.ContainsKey("SettingsBadge")) { return m_cache["SettingsBadge"]; } var val = Resources.settings_badge; m_cache.Add("SettingsBadge", val); return val; } }
        public Image SettingsPIN { get { if (!m_useCaching) { return Resources.settings_pin; } if (m_cache.ContainsKey("SettingsPIN")) { return m_cache["SettingsPIN"]; } var val = Resources.settings_pin; m_cache.Add("SettingsPIN", val); return val; } }
        public Image SettingsFingerprint { get { if (!m_useCaching) { return Resources.settings_fingerprint; } if (m_cache.ContainsKey("SettingsFingerprint")) { return m_cache["SettingsFingerprint"]; } var val = Resources.settings_fingerprint; m_cache.Add("SettingsFingerprint", val); return val; } }
        public Image MessageAudio { get { if (!m_useCaching) { return Resources.message_audio; } if (m_cache.ContainsKey("MessageAudio")) { return m_cache["MessageAudio"]; } var val = Resources.message_audio; m_cache.Add("MessageAudio", val); return val; } }
        /// <summary>
        /// MessageText is the last of thirteen keys; adding a tile image means adding a getter with
        /// a new key string unique within this class.
        /// </summary>
        public Image MessageText { get { if (!m_useCaching) { return Resources.message_text; } if (m_cache.ContainsKey("MessageText")) { return m_cache["MessageText"]; } var val = Resources.message_text; m_cache.Add("MessageText", val); return val; } }
    }

    /// <summary>
    /// Offers four watermark variants for each of three roles, a plain, red, yellow and green form;
    /// there is no flag or dictionary, so each read goes straight to Resources.
    /// </summary>
    public class WatermarkImages
    {
        public Image Administrator { get { return Resources.watermark_admin; } }
        public Image AdministratorRed { get { return Resources.watermark_admin_red; } }
        public Image AdministratorYellow { get { return Resources.watermark_admin_yellow; } }
        public Image AdministratorGreen { get { return Resources.watermark_admin_green; } }

        public Image Supervisor { get { return Resources.watermark_supervisor; } }
        public Image SupervisorRed { get { return Resources.watermark_supervisor_red; } }
        public Image SupervisorYellow { get { return Resources.watermark_supervisor_yellow; } }
        public Image SupervisorGreen { get { return Resources.watermark_supervisor_green; } }

        /// <summary>
        /// The PIN entry set follows the same four-variant layout as the administrator and
        /// supervisor sets above.
        /// </summary>
        public Image PINEntry { get { return Resources.watermark_pin; } }
        public Image PINEntryRed { get { return Resources.watermark_pin_red; } }
        public Image PINEntryYellow { get { return Resources.watermark_pin_yellow; } }
        public Image PINEntryGreen { get { return Resources.watermark_pin_green; } }
    }
}
