namespace olTemplatePhrases {
    using System.Drawing;
    using ObroVik.AddIns.Common;
    
    /// <summary>
    /// Maps the current DPIUtils.DPI to one of four resource variants per icon, suffixed _96, _120,
    /// _144 and _192 for 100%, 125%, 150% and 200% scaling. Each property reads DPIUtils.DPI again
    /// on every access, up to three times per call, and keeps no copy of the result. Every icon
    /// needs all four sizes in AddinImages, because each one is named directly. A missing size
    /// stops the build rather than falling back at run time. All getters repeat the same three
    /// tests, so a threshold change has to be made in each of them, or icons would switch tiers at
    /// different scales.
    /// </summary>
    internal static class AddinDPIImages {
        
        /// <summary>
        /// Returns the tp_add_to_favorites image for the current DPI. The tier rules noted in this
        /// getter hold for every getter in the class.
        /// </summary>
        public static System.Drawing.Image AddToFavorites {
            get {
                // Thresholds are tested from largest to smallest, and the first match returns, so
                // this order must be kept. If the 120 test came first, a 192 DPI screen would
                // already satisfy it and get the 125% image. Any new size tier has to slot into
                // this descending chain at its own place, in every getter.
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_add_to_favorites_192;
                }
                // Matching uses ">=", so a DPI between two tiers takes the smaller tier's image.
                // At 168 DPI (175%) this branch wins and the 144 image, made for 150%, is
                // returned. Exactly 144 also lands here.
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_add_to_favorites_144;
                }
                // 120 / 96 = 1.25, the 125% setting. Any DPI from 120 up to just under 144 picks
                // the 120 image.
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_add_to_favorites_120;
                }
                // Fallback for every value below 120, giving the 96 DPI (100%) image. This also
                // covers odd readings such as 110, zero or a negative number. Every path through
                // the getter ends in a return, so there is no case without a result.
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_add_to_favorites_96;
            }
        }
        
        public static System.Drawing.Image RemoveFromFavorites {
            get {
                // The same chain applies above the top tier. At 240 DPI (250%) or higher the 192
                // image, drawn for 200%, is still returned, because no larger set exists.
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_remove_from_favorites_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_remove_from_favorites_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_remove_from_favorites_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_remove_from_favorites_96;
            }
        }
        
        public static System.Drawing.Image New {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_96;
            }
        }
        
        public static System.Drawing.Image NewTemplate {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_template_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_template_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_template_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_template_96;
            }
        }
        
        public static System.Drawing.Image Delete {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_delete_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_delete_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_delete_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_delete_96;
            }
        }
        
        public static System.Drawing.Image Edit {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_edit_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_edit_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_edit_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_edit_96;
            }
        }
        
        public static System.Drawing.Image Rename {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_rename_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_rename_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_rename_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_rename_96;
            }
        }
        
        /// <summary>
        /// Returns tp_paste, the set used outside the tree. PasteInTree has its own images.
        /// </summary>
        public static System.Drawing.Image Paste {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_96;
            }
        }
        
        /// <summary>
        /// Returns tp_paste_tree, a set separate from the tp_paste images used by Paste. Each set
        /// is chosen on its own.
        /// </summary>
        public static System.Drawing.Image PasteInTree {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_tree_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_tree_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_tree_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_tree_96;
            }
        }
        
        /// <summary>
        /// Returns the tp_export_folder images, so the resource name carries a folder suffix that
        /// the property name lacks.
        /// </summary>
        public static System.Drawing.Image Export {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_export_folder_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_export_folder_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_export_folder_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_export_folder_96;
            }
        }
        
        /// <summary>
        /// Returns the tp_import_to_folder images. The resource name differs from the property
        /// name.
        /// </summary>
        public static System.Drawing.Image Import {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_import_to_folder_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_import_to_folder_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_import_to_folder_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_import_to_folder_96;
            }
        }
        
        public static System.Drawing.Image Folder {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_96;
            }
        }
        
        /// <summary>
        /// The word order is swapped in the resource name. FavoriteFolder returns
        /// tp_folder_favorite.
        /// </summary>
        public static System.Drawing.Image FavoriteFolder {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_96;
            }
        }
        
        /// <summary>
        /// A C# identifier cannot start with a digit, so this resource is reached through the name
        /// _3dot_menu. Search for that name, not for "Dots", when replacing the artwork.
        /// </summary>
        public static System.Drawing.Image Dots {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages._3dot_menu_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages._3dot_menu_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages._3dot_menu_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages._3dot_menu_96;
            }
        }
        
        /// <summary>
        /// The property name differs from its resource. GoToOriginal returns the tp_target images.
        /// </summary>
        public static System.Drawing.Image GoToOriginal {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_target_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_target_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_target_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_target_96;
            }
        }
        
        /// <summary>
        /// Returns tp_folder_open, the open-state counterpart of Folder. A change of artwork for
        /// one usually needs the other to keep them matched.
        /// </summary>
        public static System.Drawing.Image FolderOpen {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_open_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_open_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_open_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_open_96;
            }
        }
        
        /// <summary>
        /// SharedFolder returns the tp_folder_connected images. Its open and remove counterparts
        /// follow the same naming.
        /// </summary>
        public static System.Drawing.Image SharedFolder {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_96;
            }
        }
        
        /// <summary>
        /// Returns tp_folder_favorite_open, the open-state counterpart of FavoriteFolder.
        /// </summary>
        public static System.Drawing.Image FavoriteFolderOpen {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_open_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_open_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_open_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_open_96;
            }
        }
        
        /// <summary>
        /// Returns tp_folder_connected_remove, which keeps the "connected" resource naming of
        /// SharedFolder.
        /// </summary>
        public static System.Drawing.Image RemoveSharedFolder {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_remove_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_remove_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_remove_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_remove_96;
            }
        }
        
        /// <summary>
        /// Returns tp_folder_connected_open, the open-state counterpart of SharedFolder.
        /// </summary>
        public static System.Drawing.Image SharedFolderOpen {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_open_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_open_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_open_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_open_96;
            }
        }
        
        /// <summary>
        /// Returns drop_arrow_lite images, which have no tp_ prefix, unlike most icons here.
        /// </summary>
        public static System.Drawing.Image DropArrow {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.drop_arrow_lite_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.drop_arrow_lite_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.drop_arrow_lite_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.drop_arrow_lite_96;
            }
        }
        
        /// <summary>
        /// Returns tp_favorite_tree, which is singular in the resource name and plural in the
        /// property name.
        /// </summary>
        public static System.Drawing.Image FavoritesTree {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_favorite_tree_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_favorite_tree_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_favorite_tree_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_favorite_tree_96;
            }
        }
        
        /// <summary>
        /// Returns the tp_shortcut_empty set. It sits beside the numbered S_ getters but has no
        /// digit in its resource name.
        /// </summary>
        public static System.Drawing.Image S_Empty {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_empty_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_empty_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_empty_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_empty_96;
            }
        }
        
        /// <summary>
        /// S_0 to S_9 each return the tp_shortcut image with the same digit, so S_4 gives
        /// tp_shortcut_4_*. When a digit is added or removed, the property and all four resources
        /// have to change together.
        /// </summary>
        public static System.Drawing.Image S_0 {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_0_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_0_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_0_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_0_96;
            }
        }
        
        public static System.Drawing.Image S_1 {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_1_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_1_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_1_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_1_96;
            }
        }
        
        public static System.Drawing.Image S_2 {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_2_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_2_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_2_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_2_96;
            }
        }
        
        public static System.Drawing.Image S_3 {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_3_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_3_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_3_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_3_96;
            }
        }
        
        public static System.Drawing.Image S_4 {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_4_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_4_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_4_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_4_96;
            }
        }
        
        public static System.Drawing.Image S_5 {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_5_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_5_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_5_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_5_96;
            }
        }
        
        public static System.Drawing.Image S_6 {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_6_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_6_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_6_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_6_96;
            }
        }
        
        public static System.Drawing.Image S_7 {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_7_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_7_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_7_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_7_96;
            }
        }
        
        public static System.Drawing.Image S_8 {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_8_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_8_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_8_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_8_96;
            }
        }
        
        public static System.Drawing.Image S_9 {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_9_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_9_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_9_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_9_96;
            }
        }
        
        /// <summary>
        /// Returns tp_shortcut_new_mail. This getter, and the S_Forward, S_Reply and S_ReplyAll
        /// getters below, use the tp_shortcut_ prefix with a word instead of a digit.
        /// </summary>
        public static System.Drawing.Image S_NewMail {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_new_mail_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_new_mail_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_new_mail_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_new_mail_96;
            }
        }
        
        public static System.Drawing.Image S_Forward {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_forward_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_forward_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_forward_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_forward_96;
            }
        }
        
        public static System.Drawing.Image S_Reply {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_96;
            }
        }
        
        /// <summary>
        /// Returns tp_shortcut_reply_all, which is separate from the tp_shortcut_reply images used
        /// by S_Reply.
        /// </summary>
        public static System.Drawing.Image S_ReplyAll {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_all_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_all_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_all_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_all_96;
            }
        }
        
        /// <summary>
        /// The close_ images also lack the tp_ prefix. A search for tp_ alone will miss them.
        /// </summary>
        public static System.Drawing.Image Close {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.close_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.close_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.close_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.close_96;
            }
        }
        
        public static System.Drawing.Image Search {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_search_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_search_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_search_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_search_96;
            }
        }
        
        /// <summary>
        /// Returns the tp_splitter set. It follows the same four-tier choice as the command icons.
        /// </summary>
        public static System.Drawing.Image Splitter {
            get {
                if ((DPIUtils.DPI >= 192f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_splitter_192;
                }
                if ((DPIUtils.DPI >= 144f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_splitter_144;
                }
                if ((DPIUtils.DPI >= 120f)) {
                    return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_splitter_120;
                }
                return ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_splitter_96;
            }
        }
    }
}
