namespace AddIns.Templates {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Images {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Images() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AddIns.Templates.Images", typeof(Images).Assembly);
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

        internal static System.Drawing.Bitmap arrow_right_120
        {
            get
            {
                object obj = ResourceManager.GetObject("arrow_right_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap arrow_right_144
        {
            get
            {
                object obj = ResourceManager.GetObject("arrow_right_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap arrow_right_192
        {
            get
            {
                object obj = ResourceManager.GetObject("arrow_right_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap arrow_right_96
        {
            get
            {
                object obj = ResourceManager.GetObject("arrow_right_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_help_120
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_help_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_help_144
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_help_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_help_192
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_help_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_help_96
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_help_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_home_120
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_home_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_home_144
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_home_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_home_192
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_home_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_home_96
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_home_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_info_120
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_info_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_info_144
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_info_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_info_192
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_info_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_info_96
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_info_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_key_120
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_key_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_key_144
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_key_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_key_192
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_key_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_key_96
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_key_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_mail_120
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_mail_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_mail_144
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_mail_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_mail_192
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_mail_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_mail_96
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_mail_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_options_120
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_options_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_options_144
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_options_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_options_192
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_options_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap btn_options_96
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_options_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap chart_120
        {
            get
            {
                object obj = ResourceManager.GetObject("chart_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap chart_144
        {
            get
            {
                object obj = ResourceManager.GetObject("chart_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap chart_192
        {
            get
            {
                object obj = ResourceManager.GetObject("chart_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap chart_96
        {
            get
            {
                object obj = ResourceManager.GetObject("chart_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap dialogbox_120
        {
            get
            {
                object obj = ResourceManager.GetObject("dialogbox_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap dialogbox_144
        {
            get
            {
                object obj = ResourceManager.GetObject("dialogbox_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap dialogbox_192
        {
            get
            {
                object obj = ResourceManager.GetObject("dialogbox_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap dialogbox_96
        {
            get
            {
                object obj = ResourceManager.GetObject("dialogbox_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap dropdown_arrow
        {
            get
            {
                object obj = ResourceManager.GetObject("dropdown_arrow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap exCheckbox_120
        {
            get
            {
                object obj = ResourceManager.GetObject("exCheckbox_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap exCheckbox_144
        {
            get
            {
                object obj = ResourceManager.GetObject("exCheckbox_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap exCheckbox_192
        {
            get
            {
                object obj = ResourceManager.GetObject("exCheckbox_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap exCheckbox_96
        {
            get
            {
                object obj = ResourceManager.GetObject("exCheckbox_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap eyedropper_120
        {
            get
            {
                object obj = ResourceManager.GetObject("eyedropper_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap eyedropper_144
        {
            get
            {
                object obj = ResourceManager.GetObject("eyedropper_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap eyedropper_192
        {
            get
            {
                object obj = ResourceManager.GetObject("eyedropper_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap eyedropper_96
        {
            get
            {
                object obj = ResourceManager.GetObject("eyedropper_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_brokenlink_120
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_brokenlink_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_brokenlink_144
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_brokenlink_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_brokenlink_192
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_brokenlink_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_brokenlink_96
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_brokenlink_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_btns_120
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_btns_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_btns_144
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_btns_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_btns_192
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_btns_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_btns_96
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_btns_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_cd_120
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_cd_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_cd_144
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_cd_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_cd_192
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_cd_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_cd_96
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_cd_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_computer_120
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_computer_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_computer_144
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_computer_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_computer_192
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_computer_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_computer_96
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_computer_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_folder_120
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_folder_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_folder_144
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_folder_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_folder_192
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_folder_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_folder_96
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_folder_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_local_120
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_local_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_local_144
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_local_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_local_192
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_local_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_local_96
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_local_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_network_120
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_network_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_network_144
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_network_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_network_192
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_network_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_network_96
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_network_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_networkdrive_120
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_networkdrive_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_networkdrive_144
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_networkdrive_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_networkdrive_192
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_networkdrive_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_networkdrive_96
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_networkdrive_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_removable_120
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_removable_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_removable_144
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_removable_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_removable_192
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_removable_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_removable_96
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_removable_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_workbook_120
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_workbook_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_workbook_144
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_workbook_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_workbook_192
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_workbook_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fbl_workbook_96
        {
            get
            {
                object obj = ResourceManager.GetObject("fbl_workbook_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fuzzy_table_checks_120
        {
            get
            {
                object obj = ResourceManager.GetObject("fuzzy_table_checks_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fuzzy_table_checks_144
        {
            get
            {
                object obj = ResourceManager.GetObject("fuzzy_table_checks_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fuzzy_table_checks_192
        {
            get
            {
                object obj = ResourceManager.GetObject("fuzzy_table_checks_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fuzzy_table_checks_96
        {
            get
            {
                object obj = ResourceManager.GetObject("fuzzy_table_checks_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap grip_120
        {
            get
            {
                object obj = ResourceManager.GetObject("grip_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap grip_144
        {
            get
            {
                object obj = ResourceManager.GetObject("grip_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap grip_192
        {
            get
            {
                object obj = ResourceManager.GetObject("grip_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap grip_96
        {
            get
            {
                object obj = ResourceManager.GetObject("grip_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap group_close_btn_120
        {
            get
            {
                object obj = ResourceManager.GetObject("group_close_btn_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap group_close_btn_144
        {
            get
            {
                object obj = ResourceManager.GetObject("group_close_btn_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap group_close_btn_192
        {
            get
            {
                object obj = ResourceManager.GetObject("group_close_btn_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap group_close_btn_96
        {
            get
            {
                object obj = ResourceManager.GetObject("group_close_btn_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap group_open_btn_120
        {
            get
            {
                object obj = ResourceManager.GetObject("group_open_btn_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap group_open_btn_144
        {
            get
            {
                object obj = ResourceManager.GetObject("group_open_btn_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap group_open_btn_192
        {
            get
            {
                object obj = ResourceManager.GetObject("group_open_btn_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap group_open_btn_96
        {
            get
            {
                object obj = ResourceManager.GetObject("group_open_btn_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap help_big_orange_120
        {
            get
            {
                object obj = ResourceManager.GetObject("help_big_orange_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap help_big_orange_144
        {
            get
            {
                object obj = ResourceManager.GetObject("help_big_orange_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap help_big_orange_96
        {
            get
            {
                object obj = ResourceManager.GetObject("help_big_orange_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap help_small_blue_120
        {
            get
            {
                object obj = ResourceManager.GetObject("help_small_blue_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap help_small_blue_144
        {
            get
            {
                object obj = ResourceManager.GetObject("help_small_blue_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap help_small_blue_192
        {
            get
            {
                object obj = ResourceManager.GetObject("help_small_blue_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap help_small_blue_96
        {
            get
            {
                object obj = ResourceManager.GetObject("help_small_blue_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap help_small_orange_120
        {
            get
            {
                object obj = ResourceManager.GetObject("help_small_orange_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap help_small_orange_144
        {
            get
            {
                object obj = ResourceManager.GetObject("help_small_orange_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap help_small_orange_96
        {
            get
            {
                object obj = ResourceManager.GetObject("help_small_orange_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap info_small_blue_120
        {
            get
            {
                object obj = ResourceManager.GetObject("info_small_blue_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap info_small_blue_144
        {
            get
            {
                object obj = ResourceManager.GetObject("info_small_blue_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap info_small_blue_192
        {
            get
            {
                object obj = ResourceManager.GetObject("info_small_blue_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap info_small_blue_96
        {
            get
            {
                object obj = ResourceManager.GetObject("info_small_blue_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap informer_120
        {
            get
            {
                object obj = ResourceManager.GetObject("informer_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap informer_144
        {
            get
            {
                object obj = ResourceManager.GetObject("informer_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap informer_192
        {
            get
            {
                object obj = ResourceManager.GetObject("informer_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap informer_96
        {
            get
            {
                object obj = ResourceManager.GetObject("informer_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap logo_120
        {
            get
            {
                object obj = ResourceManager.GetObject("logo_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap logo_144
        {
            get
            {
                object obj = ResourceManager.GetObject("logo_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap logo_192
        {
            get
            {
                object obj = ResourceManager.GetObject("logo_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap logo_96
        {
            get
            {
                object obj = ResourceManager.GetObject("logo_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap macros_120
        {
            get
            {
                object obj = ResourceManager.GetObject("macros_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap macros_144
        {
            get
            {
                object obj = ResourceManager.GetObject("macros_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap macros_192
        {
            get
            {
                object obj = ResourceManager.GetObject("macros_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap macros_96
        {
            get
            {
                object obj = ResourceManager.GetObject("macros_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap match_120
        {
            get
            {
                object obj = ResourceManager.GetObject("match_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap match_144
        {
            get
            {
                object obj = ResourceManager.GetObject("match_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap match_192
        {
            get
            {
                object obj = ResourceManager.GetObject("match_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap match_96
        {
            get
            {
                object obj = ResourceManager.GetObject("match_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap mb_error_120
        {
            get
            {
                object obj = ResourceManager.GetObject("mb_error_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap mb_error_144
        {
            get
            {
                object obj = ResourceManager.GetObject("mb_error_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap mb_error_192
        {
            get
            {
                object obj = ResourceManager.GetObject("mb_error_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap mb_error_96
        {
            get
            {
                object obj = ResourceManager.GetObject("mb_error_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap mb_question_120
        {
            get
            {
                object obj = ResourceManager.GetObject("mb_question_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap mb_question_144
        {
            get
            {
                object obj = ResourceManager.GetObject("mb_question_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap mb_question_192
        {
            get
            {
                object obj = ResourceManager.GetObject("mb_question_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap mb_question_96
        {
            get
            {
                object obj = ResourceManager.GetObject("mb_question_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap mb_warning_120
        {
            get
            {
                object obj = ResourceManager.GetObject("mb_warning_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap mb_warning_144
        {
            get
            {
                object obj = ResourceManager.GetObject("mb_warning_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap mb_warning_192
        {
            get
            {
                object obj = ResourceManager.GetObject("mb_warning_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap mb_warning_96
        {
            get
            {
                object obj = ResourceManager.GetObject("mb_warning_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap plus_120
        {
            get
            {
                object obj = ResourceManager.GetObject("plus_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap plus_144
        {
            get
            {
                object obj = ResourceManager.GetObject("plus_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap plus_196
        {
            get
            {
                object obj = ResourceManager.GetObject("plus_196", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap plus_96
        {
            get
            {
                object obj = ResourceManager.GetObject("plus_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap reverse_120
        {
            get
            {
                object obj = ResourceManager.GetObject("reverse_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap reverse_144
        {
            get
            {
                object obj = ResourceManager.GetObject("reverse_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap reverse_192
        {
            get
            {
                object obj = ResourceManager.GetObject("reverse_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap reverse_96
        {
            get
            {
                object obj = ResourceManager.GetObject("reverse_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap select_range_120
        {
            get
            {
                object obj = ResourceManager.GetObject("select_range_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap select_range_144
        {
            get
            {
                object obj = ResourceManager.GetObject("select_range_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap select_range_192
        {
            get
            {
                object obj = ResourceManager.GetObject("select_range_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap select_range_96
        {
            get
            {
                object obj = ResourceManager.GetObject("select_range_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tip_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tip_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tip_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tip_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tip_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tip_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tip_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tip_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tip_small_gray_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tip_small_gray_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tip_small_gray_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tip_small_gray_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tip_small_gray_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tip_small_gray_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tip_small_orange_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tip_small_orange_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tip_small_orange_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tip_small_orange_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tip_small_orange_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tip_small_orange_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap update_120
        {
            get
            {
                object obj = ResourceManager.GetObject("update_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap update_144
        {
            get
            {
                object obj = ResourceManager.GetObject("update_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap update_192
        {
            get
            {
                object obj = ResourceManager.GetObject("update_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap update_96
        {
            get
            {
                object obj = ResourceManager.GetObject("update_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_delete_120
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_delete_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_delete_144
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_delete_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_delete_192
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_delete_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_delete_96
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_delete_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_new_120
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_new_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_new_144
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_new_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_new_192
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_new_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_new_96
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_new_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_open_120
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_open_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_open_144
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_open_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_open_192
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_open_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_open_96
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_open_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_pagesetup_120
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_pagesetup_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_pagesetup_144
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_pagesetup_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_pagesetup_192
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_pagesetup_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_pagesetup_96
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_pagesetup_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_print_120
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_print_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_print_144
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_print_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_print_192
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_print_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_print_96
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_print_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_rename_120
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_rename_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_rename_144
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_rename_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_rename_192
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_rename_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_rename_96
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_rename_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_save_120
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_save_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_save_144
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_save_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_save_192
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_save_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_save_96
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_save_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_saveas_120
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_saveas_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_saveas_144
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_saveas_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_saveas_192
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_saveas_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_saveas_96
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_saveas_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_search_120
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_search_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_search_144
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_search_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_search_192
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_search_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_search_96
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_search_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_sortaz_120
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_sortaz_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_sortaz_144
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_sortaz_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_sortaz_192
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_sortaz_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_sortaz_96
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_sortaz_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_sortza_120
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_sortza_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_sortza_144
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_sortza_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_sortza_192
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_sortza_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap wm_sortza_96
        {
            get
            {
                object obj = ResourceManager.GetObject("wm_sortza_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap workbook_120
        {
            get
            {
                object obj = ResourceManager.GetObject("workbook_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap workbook_144
        {
            get
            {
                object obj = ResourceManager.GetObject("workbook_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap workbook_192
        {
            get
            {
                object obj = ResourceManager.GetObject("workbook_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap workbook_96
        {
            get
            {
                object obj = ResourceManager.GetObject("workbook_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap worksheet_120
        {
            get
            {
                object obj = ResourceManager.GetObject("worksheet_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap worksheet_144
        {
            get
            {
                object obj = ResourceManager.GetObject("worksheet_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap worksheet_192
        {
            get
            {
                object obj = ResourceManager.GetObject("worksheet_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap worksheet_96
        {
            get
            {
                object obj = ResourceManager.GetObject("worksheet_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap xtemplate_120
        {
            get
            {
                object obj = ResourceManager.GetObject("xtemplate_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap xtemplate_144
        {
            get
            {
                object obj = ResourceManager.GetObject("xtemplate_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap xtemplate_192
        {
            get
            {
                object obj = ResourceManager.GetObject("xtemplate_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap xtemplate_96
        {
            get
            {
                object obj = ResourceManager.GetObject("xtemplate_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
