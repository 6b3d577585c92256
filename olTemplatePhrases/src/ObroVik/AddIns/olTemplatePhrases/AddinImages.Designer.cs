namespace ObroVik.AddIns.olTemplatePhrases
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AddinImages
    {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AddinImages()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ObroVik.AddIns.olTemplatePhrases.AddinImages", typeof(AddinImages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap _3dot_menu_120
        {
            get
            {
                object obj = ResourceManager.GetObject("_3dot_menu_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _3dot_menu_144
        {
            get
            {
                object obj = ResourceManager.GetObject("_3dot_menu_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _3dot_menu_192
        {
            get
            {
                object obj = ResourceManager.GetObject("_3dot_menu_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _3dot_menu_96
        {
            get
            {
                object obj = ResourceManager.GetObject("_3dot_menu_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap close_120
        {
            get
            {
                object obj = ResourceManager.GetObject("close_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap close_144
        {
            get
            {
                object obj = ResourceManager.GetObject("close_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap close_192
        {
            get
            {
                object obj = ResourceManager.GetObject("close_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap close_96
        {
            get
            {
                object obj = ResourceManager.GetObject("close_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap delete_120
        {
            get
            {
                object obj = ResourceManager.GetObject("delete_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap delete_144
        {
            get
            {
                object obj = ResourceManager.GetObject("delete_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap delete_192
        {
            get
            {
                object obj = ResourceManager.GetObject("delete_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap delete_96
        {
            get
            {
                object obj = ResourceManager.GetObject("delete_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap drag_drop_1
        {
            get
            {
                object obj = ResourceManager.GetObject("drag_drop_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap drag_drop_2
        {
            get
            {
                object obj = ResourceManager.GetObject("drag_drop_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap drag_drop_3
        {
            get
            {
                object obj = ResourceManager.GetObject("drag_drop_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap drop_arrow_lite_120
        {
            get
            {
                object obj = ResourceManager.GetObject("drop_arrow_lite_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap drop_arrow_lite_144
        {
            get
            {
                object obj = ResourceManager.GetObject("drop_arrow_lite_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap drop_arrow_lite_192
        {
            get
            {
                object obj = ResourceManager.GetObject("drop_arrow_lite_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap drop_arrow_lite_96
        {
            get
            {
                object obj = ResourceManager.GetObject("drop_arrow_lite_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap progress_gif
        {
            get
            {
                object obj = ResourceManager.GetObject("progress_gif", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon template_phrases
        {
            get
            {
                object obj = ResourceManager.GetObject("template_phrases", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap template_phrases_bmp
        {
            get
            {
                object obj = ResourceManager.GetObject("template_phrases_bmp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static byte[] templates
        {
            get
            {
                object obj = ResourceManager.GetObject("templates", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static System.Drawing.Bitmap TF_16
        {
            get
            {
                object obj = ResourceManager.GetObject("TF_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap TFO_16
        {
            get
            {
                object obj = ResourceManager.GetObject("TFO_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_add_to_favorites_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_add_to_favorites_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_add_to_favorites_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_add_to_favorites_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_add_to_favorites_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_add_to_favorites_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_add_to_favorites_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_add_to_favorites_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_delete_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_delete_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_delete_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_delete_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_delete_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_delete_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_delete_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_delete_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_edit_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_edit_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_edit_1201
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_edit_1201", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_edit_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_edit_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_edit_1441
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_edit_1441", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_edit_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_edit_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_edit_1921
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_edit_1921", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_edit_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_edit_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_edit_961
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_edit_961", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_export_folder_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_export_folder_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_export_folder_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_export_folder_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_export_folder_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_export_folder_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_export_folder_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_export_folder_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_favorite_tree_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_favorite_tree_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_favorite_tree_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_favorite_tree_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_favorite_tree_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_favorite_tree_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_favorite_tree_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_favorite_tree_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_connected_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_connected_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_connected_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_connected_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_connected_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_connected_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_connected_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_connected_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_connected_open_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_connected_open_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_connected_open_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_connected_open_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_connected_open_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_connected_open_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_connected_open_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_connected_open_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_connected_remove_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_connected_remove_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_connected_remove_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_connected_remove_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_connected_remove_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_connected_remove_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_connected_remove_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_connected_remove_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_favorite_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_favorite_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_favorite_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_favorite_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_favorite_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_favorite_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_favorite_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_favorite_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_favorite_open_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_favorite_open_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_favorite_open_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_favorite_open_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_favorite_open_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_favorite_open_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_favorite_open_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_favorite_open_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_open_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_open_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_open_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_open_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_open_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_open_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_open_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_open_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_shared_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_shared_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_shared_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_shared_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_shared_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_shared_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_shared_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_shared_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_shared_open_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_shared_open_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_shared_open_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_shared_open_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_shared_open_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_shared_open_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_shared_open_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_shared_open_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_shared_remove_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_shared_remove_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_shared_remove_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_shared_remove_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_shared_remove_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_shared_remove_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_folder_shared_remove_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_folder_shared_remove_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_import_to_folder_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_import_to_folder_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_import_to_folder_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_import_to_folder_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_import_to_folder_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_import_to_folder_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_import_to_folder_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_import_to_folder_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_new_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_new_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_new_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_new_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_new_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_new_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_new_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_new_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_new_template_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_new_template_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_new_template_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_new_template_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_new_template_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_new_template_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_new_template_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_new_template_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_paste_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_paste_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_paste_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_paste_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_paste_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_paste_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_paste_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_paste_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_paste_tree_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_paste_tree_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_paste_tree_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_paste_tree_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_paste_tree_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_paste_tree_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_paste_tree_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_paste_tree_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_remove_from_favorites_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_remove_from_favorites_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_remove_from_favorites_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_remove_from_favorites_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_remove_from_favorites_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_remove_from_favorites_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_remove_from_favorites_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_remove_from_favorites_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_rename_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_rename_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_rename_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_rename_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_rename_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_rename_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_rename_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_rename_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_search_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_search_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_search_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_search_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_search_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_search_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_search_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_search_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_0_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_0_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_0_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_0_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_0_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_0_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_0_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_0_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_1_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_1_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_1_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_1_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_1_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_1_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_1_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_1_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_2_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_2_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_2_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_2_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_2_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_2_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_2_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_2_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_3_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_3_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_3_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_3_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_3_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_3_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_3_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_3_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_4_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_4_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_4_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_4_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_4_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_4_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_4_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_4_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_5_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_5_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_5_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_5_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_5_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_5_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_5_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_5_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_6_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_6_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_6_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_6_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_6_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_6_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_6_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_6_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_7_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_7_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_7_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_7_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_7_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_7_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_7_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_7_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_8_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_8_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_8_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_8_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_8_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_8_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_8_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_8_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_9_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_9_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_9_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_9_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_9_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_9_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_9_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_9_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_empty_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_empty_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_empty_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_empty_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_empty_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_empty_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_empty_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_empty_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_forward_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_forward_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_forward_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_forward_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_forward_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_forward_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_forward_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_forward_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_new_mail_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_new_mail_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_new_mail_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_new_mail_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_new_mail_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_new_mail_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_new_mail_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_new_mail_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_reply_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_reply_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_reply_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_reply_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_reply_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_reply_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_reply_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_reply_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_reply_all_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_reply_all_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_reply_all_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_reply_all_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_reply_all_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_reply_all_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_shortcut_reply_all_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_shortcut_reply_all_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_splitter_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_splitter_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_splitter_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_splitter_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_splitter_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_splitter_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_splitter_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_splitter_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_target_120
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_target_120", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_target_144
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_target_144", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_target_192
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_target_192", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tp_target_96
        {
            get
            {
                object obj = ResourceManager.GetObject("tp_target_96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
