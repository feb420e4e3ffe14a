namespace CT7x.Shell.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CT7x.Shell.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap Add_Employee_Icon1 {
            get {
                object obj = ResourceManager.GetObject("Add_Employee_Icon1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Add_Employee_Icon2 {
            get {
                object obj = ResourceManager.GetObject("Add_Employee_Icon2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap add_fingerprint_icon {
            get {
                object obj = ResourceManager.GetObject("add_fingerprint_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap add_fingerprint_icon_on {
            get {
                object obj = ResourceManager.GetObject("add_fingerprint_icon_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap add_grey_on_black {
            get {
                object obj = ResourceManager.GetObject("add_grey_on_black", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap add_on_black {
            get {
                object obj = ResourceManager.GetObject("add_on_black", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap add_on_grey {
            get {
                object obj = ResourceManager.GetObject("add_on_grey", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap add_on_theme {
            get {
                object obj = ResourceManager.GetObject("add_on_theme", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap alert_audio_green {
            get {
                object obj = ResourceManager.GetObject("alert_audio_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap alert_icon {
            get {
                object obj = ResourceManager.GetObject("alert_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap alert_red {
            get {
                object obj = ResourceManager.GetObject("alert_red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap alert_text_green {
            get {
                object obj = ResourceManager.GetObject("alert_text_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap check_checked
        {
            get
            {
                object obj = ResourceManager.GetObject("check_checked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap check_green {
            get {
                object obj = ResourceManager.GetObject("check_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap check_unchecked {
            get {
                object obj = ResourceManager.GetObject("check_unchecked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap down_arrow_icon_on {
            get {
                object obj = ResourceManager.GetObject("down_arrow_icon_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap down_grey_on_black {
            get {
                object obj = ResourceManager.GetObject("down_grey_on_black", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap down_on_black {
            get {
                object obj = ResourceManager.GetObject("down_on_black", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap down_on_theme {
            get {
                object obj = ResourceManager.GetObject("down_on_theme", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap employee_error_134 {
            get {
                object obj = ResourceManager.GetObject("employee_error_134", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap employee_lockout {
            get {
                object obj = ResourceManager.GetObject("employee_lockout", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap employee_messaging {
            get {
                object obj = ResourceManager.GetObject("employee_messaging", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap employee_punches {
            get {
                object obj = ResourceManager.GetObject("employee_punches", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap employee_totals {
            get {
                object obj = ResourceManager.GetObject("employee_totals", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap employee_unknown_134 {
            get {
                object obj = ResourceManager.GetObject("employee_unknown_134", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap employee_unknown_158 {
            get {
                object obj = ResourceManager.GetObject("employee_unknown_158", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap employee_unknown_64 {
            get {
                object obj = ResourceManager.GetObject("employee_unknown_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Enroll_Icon {
            get {
                object obj = ResourceManager.GetObject("Enroll_Icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Enrollment_Arrow {
            get {
                object obj = ResourceManager.GetObject("Enrollment_Arrow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap error_icon {
            get {
                object obj = ResourceManager.GetObject("error_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Finger_OFF {
            get {
                object obj = ResourceManager.GetObject("Finger_OFF", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Finger_ON {
            get {
                object obj = ResourceManager.GetObject("Finger_ON", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FingerGray {
            get {
                object obj = ResourceManager.GetObject("FingerGray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fingerprint_added_icon {
            get {
                object obj = ResourceManager.GetObject("fingerprint_added_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FingerPrint_Icon_Average {
            get {
                object obj = ResourceManager.GetObject("FingerPrint_Icon_Average", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FingerPrint_Icon_Poor {
            get {
                object obj = ResourceManager.GetObject("FingerPrint_Icon_Poor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FingerPrint_Icon_Verified {
            get {
                object obj = ResourceManager.GetObject("FingerPrint_Icon_Verified", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FingerPrint_Icon0 {
            get {
                object obj = ResourceManager.GetObject("FingerPrint_Icon0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FingerPrint_Icons1 {
            get {
                object obj = ResourceManager.GetObject("FingerPrint_Icons1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FingerPrint_Icons2 {
            get {
                object obj = ResourceManager.GetObject("FingerPrint_Icons2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FingerPrint_Icons3 {
            get {
                object obj = ResourceManager.GetObject("FingerPrint_Icons3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FingerPrint_Icons4 {
            get {
                object obj = ResourceManager.GetObject("FingerPrint_Icons4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_back_black_down {
            get {
                object obj = ResourceManager.GetObject("header_back_black_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_back_black_up {
            get {
                object obj = ResourceManager.GetObject("header_back_black_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_back_green_down {
            get {
                object obj = ResourceManager.GetObject("header_back_green_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_back_green_up {
            get {
                object obj = ResourceManager.GetObject("header_back_green_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_back_red_down {
            get {
                object obj = ResourceManager.GetObject("header_back_red_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_back_red_up {
            get {
                object obj = ResourceManager.GetObject("header_back_red_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_back_yellow_down {
            get {
                object obj = ResourceManager.GetObject("header_back_yellow_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap header_back_yellow_up {
            get {
                object obj = ResourceManager.GetObject("header_back_yellow_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap home_amounts {
            get {
                object obj = ResourceManager.GetObject("home_amounts", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap home_clockin {
            get {
                object obj = ResourceManager.GetObject("home_clockin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap home_totals {
            get {
                object obj = ResourceManager.GetObject("home_totals", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap home_transfer {
            get {
                object obj = ResourceManager.GetObject("home_transfer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap in_icon {
            get {
                object obj = ResourceManager.GetObject("in_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Left_Hand {
            get {
                object obj = ResourceManager.GetObject("Left_Hand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap left_on_theme {
            get {
                object obj = ResourceManager.GetObject("left_on_theme", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap left_theme {
            get {
                object obj = ResourceManager.GetObject("left_theme", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap local_selected {
            get {
                object obj = ResourceManager.GetObject("local_selected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap local_unselected {
            get {
                object obj = ResourceManager.GetObject("local_unselected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap menu_gear {
            get {
                object obj = ResourceManager.GetObject("menu_gear", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap menu_logo {
            get {
                object obj = ResourceManager.GetObject("menu_logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap menu_more {
            get {
                object obj = ResourceManager.GetObject("menu_more", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap menu_supervisor {
            get {
                object obj = ResourceManager.GetObject("menu_supervisor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap message_audio {
            get {
                object obj = ResourceManager.GetObject("message_audio", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap message_text {
            get {
                object obj = ResourceManager.GetObject("message_text", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap network_black_signal0 {
            get {
                object obj = ResourceManager.GetObject("network_black_signal0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap network_black_signal1 {
            get {
                object obj = ResourceManager.GetObject("network_black_signal1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap network_black_signal2 {
            get {
                object obj = ResourceManager.GetObject("network_black_signal2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap network_black_signal3 {
            get {
                object obj = ResourceManager.GetObject("network_black_signal3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap network_black_signal4 {
            get {
                object obj = ResourceManager.GetObject("network_black_signal4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap network_blue_signal0 {
            get {
                object obj = ResourceManager.GetObject("network_blue_signal0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap network_blue_signal1 {
            get {
                object obj = ResourceManager.GetObject("network_blue_signal1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap network_blue_signal2 {
            get {
                object obj = ResourceManager.GetObject("network_blue_signal2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap network_blue_signal3 {
            get {
                object obj = ResourceManager.GetObject("network_blue_signal3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap network_blue_signal4 {
            get {
                object obj = ResourceManager.GetObject("network_blue_signal4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap next_up {
            get {
                object obj = ResourceManager.GetObject("next_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap notification_black_battery {
            get {
                object obj = ResourceManager.GetObject("notification_black_battery", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap notification_black_charging {
            get {
                object obj = ResourceManager.GetObject("notification_black_charging", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap notification_black_cloud {
            get {
                object obj = ResourceManager.GetObject("notification_black_cloud", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap notification_black_signal0 {
            get {
                object obj = ResourceManager.GetObject("notification_black_signal0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap notification_black_signal1 {
            get {
                object obj = ResourceManager.GetObject("notification_black_signal1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap notification_black_signal2 {
            get {
                object obj = ResourceManager.GetObject("notification_black_signal2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap notification_black_signal3 {
            get {
                object obj = ResourceManager.GetObject("notification_black_signal3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap notification_black_signal4 {
            get {
                object obj = ResourceManager.GetObject("notification_black_signal4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap notification_black_signal5 {
            get {
                object obj = ResourceManager.GetObject("notification_black_signal5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap notification_black_sync {
            get {
                object obj = ResourceManager.GetObject("notification_black_sync", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap notification_full_battery {
            get {
                object obj = ResourceManager.GetObject("notification_full_battery", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap notification_low_battery {
            get {
                object obj = ResourceManager.GetObject("notification_low_battery", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap online_selected {
            get {
                object obj = ResourceManager.GetObject("online_selected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap online_unselected {
            get {
                object obj = ResourceManager.GetObject("online_unselected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap out_icon {
            get {
                object obj = ResourceManager.GetObject("out_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pin_back {
            get {
                object obj = ResourceManager.GetObject("pin_back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pin_back_down {
            get {
                object obj = ResourceManager.GetObject("pin_back_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pin_back_up {
            get {
                object obj = ResourceManager.GetObject("pin_back_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap previous_up {
            get {
                object obj = ResourceManager.GetObject("previous_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap punches_icon_blue {
            get {
                object obj = ResourceManager.GetObject("punches_icon_blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap radio_down {
            get {
                object obj = ResourceManager.GetObject("radio_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap radio_selected {
            get {
                object obj = ResourceManager.GetObject("radio_selected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap radio_unselected {
            get {
                object obj = ResourceManager.GetObject("radio_unselected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Right_Hand {
            get {
                object obj = ResourceManager.GetObject("Right_Hand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap right_on_theme {
            get {
                object obj = ResourceManager.GetObject("right_on_theme", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap right_theme {
            get {
                object obj = ResourceManager.GetObject("right_theme", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_badge {
            get {
                object obj = ResourceManager.GetObject("settings_badge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_delete_disabled {
            get {
                object obj = ResourceManager.GetObject("settings_delete_disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_delete_down {
            get {
                object obj = ResourceManager.GetObject("settings_delete_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_delete_up {
            get {
                object obj = ResourceManager.GetObject("settings_delete_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_disable_disabled {
            get {
                object obj = ResourceManager.GetObject("settings_disable_disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_disable_down {
            get {
                object obj = ResourceManager.GetObject("settings_disable_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_disable_up {
            get {
                object obj = ResourceManager.GetObject("settings_disable_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_edit_down {
            get {
                object obj = ResourceManager.GetObject("settings_edit_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_edit_up {
            get {
                object obj = ResourceManager.GetObject("settings_edit_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_enable_down {
            get {
                object obj = ResourceManager.GetObject("settings_enable_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_enable_up {
            get {
                object obj = ResourceManager.GetObject("settings_enable_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_fingerprint {
            get {
                object obj = ResourceManager.GetObject("settings_fingerprint", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_pin {
            get {
                object obj = ResourceManager.GetObject("settings_pin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_present_badge {
            get {
                object obj = ResourceManager.GetObject("settings_present_badge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_security_down {
            get {
                object obj = ResourceManager.GetObject("settings_security_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap settings_security_up {
            get {
                object obj = ResourceManager.GetObject("settings_security_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap super_menu_punches_down {
            get {
                object obj = ResourceManager.GetObject("super_menu_punches_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap super_menu_punches_up {
            get {
                object obj = ResourceManager.GetObject("super_menu_punches_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap syncing {
            get {
                object obj = ResourceManager.GetObject("syncing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TestBlackBox {
            get {
                object obj = ResourceManager.GetObject("TestBlackBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TestCheckBox {
            get {
                object obj = ResourceManager.GetObject("TestCheckBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TestRedX {
            get {
                object obj = ResourceManager.GetObject("TestRedX", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Thumb_OFF {
            get {
                object obj = ResourceManager.GetObject("Thumb_OFF", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Thumb_ON {
            get {
                object obj = ResourceManager.GetObject("Thumb_ON", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ThumbGray {
            get {
                object obj = ResourceManager.GetObject("ThumbGray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap toggle_middle {
            get {
                object obj = ResourceManager.GetObject("toggle_middle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap toggle_off {
            get {
                object obj = ResourceManager.GetObject("toggle_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap toggle_on {
            get {
                object obj = ResourceManager.GetObject("toggle_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap up_grey_on_black {
            get {
                object obj = ResourceManager.GetObject("up_grey_on_black", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap up_on_black {
            get {
                object obj = ResourceManager.GetObject("up_on_black", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap up_on_theme {
            get {
                object obj = ResourceManager.GetObject("up_on_theme", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap up_theme {
            get {
                object obj = ResourceManager.GetObject("up_theme", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap watermark_admin {
            get {
                object obj = ResourceManager.GetObject("watermark_admin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap watermark_admin_green {
            get {
                object obj = ResourceManager.GetObject("watermark_admin_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap watermark_admin_red {
            get {
                object obj = ResourceManager.GetObject("watermark_admin_red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap watermark_admin_yellow {
            get {
                object obj = ResourceManager.GetObject("watermark_admin_yellow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap watermark_administrator {
            get {
                object obj = ResourceManager.GetObject("watermark_administrator", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap watermark_pin {
            get {
                object obj = ResourceManager.GetObject("watermark_pin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap watermark_pin_green {
            get {
                object obj = ResourceManager.GetObject("watermark_pin_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap watermark_pin_red {
            get {
                object obj = ResourceManager.GetObject("watermark_pin_red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap watermark_pin_yellow {
            get {
                object obj = ResourceManager.GetObject("watermark_pin_yellow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap watermark_supervisor {
            get {
                object obj = ResourceManager.GetObject("watermark_supervisor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap watermark_supervisor_green {
            get {
                object obj = ResourceManager.GetObject("watermark_supervisor_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap watermark_supervisor_red {
            get {
                object obj = ResourceManager.GetObject("watermark_supervisor_red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap watermark_supervisor_yellow {
            get {
                object obj = ResourceManager.GetObject("watermark_supervisor_yellow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wifi_error_icon {
            get {
                object obj = ResourceManager.GetObject("wifi_error_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wifi_green {
            get {
                object obj = ResourceManager.GetObject("wifi_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap face_add_down {
            get {
                object obj = ResourceManager.GetObject("face_add_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap face_add_up {
            get {
                object obj = ResourceManager.GetObject("face_add_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap face_icon_green {
            get {
                object obj = ResourceManager.GetObject("face_icon_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap face_icon_green_large {
            get {
                object obj = ResourceManager.GetObject("face_icon_green_large", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap face_pin_entry_on {
            get {
                object obj = ResourceManager.GetObject("face_pin_entry_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap face_scan_on {
            get {
                object obj = ResourceManager.GetObject("face_scan_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap face_settings_on {
            get {
                object obj = ResourceManager.GetObject("face_settings_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap face_supervisor_on {
            get {
                object obj = ResourceManager.GetObject("face_supervisor_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap menu_face_enroll_off {
            get {
                object obj = ResourceManager.GetObject("menu_face_enroll_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap menu_pin_entry_off {
            get {
                object obj = ResourceManager.GetObject("menu_pin_entry_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap select_trans_1sec {
            get {
                object obj = ResourceManager.GetObject("select_trans_1sec", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap select_trans_2sec {
            get {
                object obj = ResourceManager.GetObject("select_trans_2sec", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap select_trans_amount {
            get {
                object obj = ResourceManager.GetObject("select_trans_amount", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap select_trans_clockin {
            get {
                object obj = ResourceManager.GetObject("select_trans_clockin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap select_trans_transfer {
            get {
                object obj = ResourceManager.GetObject("select_trans_transfer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap select_trans_vtotals {
            get {
                object obj = ResourceManager.GetObject("select_trans_vtotals", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
