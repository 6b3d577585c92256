/*
 * Gives the add-in's icons by name as DPISprite objects, each built from four parameterless
 * lambdas that read one AddinImages resource family, in 96, 120, 144 and 192 order. A lambda body
 * runs only when its delegate is invoked, so building the argument list reads no image; when and
 * which lambda runs is left to DPISprite. The class keeps no fields, so two reads of one property
 * give two distinct sprites, and callers that compare, cache or dispose sprites must keep the
 * instance they got. No call order is needed between the properties. AddinImages is spelled out in
 * full every time because it sits in a different namespace from this file's olTemplatePhrases.
 */
namespace olTemplatePhrases {
    using ObroVik.AddIns.Common;
    
    /// <summary>
    /// The add-in's icons as sprites: each property names the four resource variants of one icon,
    /// suffixed _96, _120, _144 and _192 for 100%, 125%, 150% and 200% scaling, and the sprite
    /// picks one for the DPI it is asked for (DPISprite.GetImage holds the tier rules, so they are
    /// the same for every icon). Each property builds a new sprite on every access. Every icon
    /// needs all four sizes in AddinImages, because each one is named directly. A missing size
    /// stops the build rather than falling back at run time.
    /// </summary>
    internal static class AddinDPISprites {
        
        /// <summary>
        /// Returns the tp_add_to_favorites images.
        /// </summary>
        public static DPISprite AddToFavorites {
            get {
                // The constructor takes the four lambdas by position, smallest first; swapping two
                // would pair an image with the wrong slot, and nothing here checks that a
                // resource's suffix matches its position.
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_add_to_favorites_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_add_to_favorites_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_add_to_favorites_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_add_to_favorites_192);
            }
        }
        
        /// <summary>
        /// Mirror of AddToFavorites, reading the tp_remove_from_favorites family in the same 96,
        /// 120, 144, 192 order.
        /// </summary>
        public static DPISprite RemoveFromFavorites {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_remove_from_favorites_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_remove_from_favorites_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_remove_from_favorites_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_remove_from_favorites_192);
            }
        }
        
        /// <summary>
        /// Reads tp_new_*, a separate family from tp_new_template_* below; the two share a prefix,
        /// so a search on tp_new matches both.
        /// </summary>
        public static DPISprite New {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_192);
            }
        }
        
        /// <summary>
        /// Same four-size pattern as New, but over the tp_new_template resources.
        /// </summary>
        public static DPISprite NewTemplate {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_template_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_template_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_template_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_new_template_192);
            }
        }
        
        /// <summary>
        /// Reads tp_delete_*; as with every property here, a fresh sprite is returned on each read.
        /// </summary>
        public static DPISprite Delete {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_delete_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_delete_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_delete_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_delete_192);
            }
        }
        
        /// <summary>
        /// Reads the tp_edit_* family, smallest size first.
        /// </summary>
        public static DPISprite Edit {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_edit_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_edit_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_edit_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_edit_192);
            }
        }
        
        /// <summary>
        /// Reads the tp_rename_* family, smallest size first.
        /// </summary>
        public static DPISprite Rename {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_rename_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_rename_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_rename_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_rename_192);
            }
        }
        
        /// <summary>
        /// Reads tp_paste_*; PasteInTree below uses a different family, tp_paste_tree_*, so the two
        /// icons can differ.
        /// </summary>
        public static DPISprite Paste {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_192);
            }
        }
        
        /// <summary>
        /// The property name says InTree but the resources are tp_paste_tree_*, so search for that
        /// name when replacing the images.
        /// </summary>
        public static DPISprite PasteInTree {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_tree_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_tree_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_tree_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_paste_tree_192);
            }
        }
        
        /// <summary>
        /// Export maps to the tp_export_folder family; the resource name carries an extra _folder
        /// that the property name drops.
        /// </summary>
        public static DPISprite Export {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_export_folder_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_export_folder_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_export_folder_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_export_folder_192);
            }
        }
        
        /// <summary>
        /// Import maps to tp_import_to_folder, so the resource and property names differ by
        /// _to_folder.
        /// </summary>
        public static DPISprite Import {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_import_to_folder_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_import_to_folder_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_import_to_folder_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_import_to_folder_192);
            }
        }
        
        /// <summary>
        /// Closed plain folder, tp_folder_*; FolderOpen, FavoriteFolder and SharedFolder each read
        /// their own separate family.
        /// </summary>
        public static DPISprite Folder {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_192);
            }
        }
        
        /// <summary>
        /// Reads tp_folder_favorite_*; its open form is FavoriteFolderOpen, which reads
        /// tp_folder_favorite_open_*.
        /// </summary>
        public static DPISprite FavoriteFolder {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_192);
            }
        }
        
        /// <summary>
        /// The resources begin with an underscore because a C# identifier cannot start with a
        /// digit, so the family is _3dot_menu_* rather than a name beginning with 3.
        /// </summary>
        public static DPISprite Dots {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages._3dot_menu_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages._3dot_menu_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages._3dot_menu_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages._3dot_menu_192);
            }
        }
        
        /// <summary>
        /// GoToOriginal reads the tp_target family; the property and resource names share no word,
        /// so look up tp_target when swapping the artwork.
        /// </summary>
        public static DPISprite GoToOriginal {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_target_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_target_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_target_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_target_192);
            }
        }
        
        /// <summary>
        /// Open form of Folder, read from tp_folder_open_* in the same size order.
        /// </summary>
        public static DPISprite FolderOpen {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_open_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_open_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_open_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_open_192);
            }
        }
        
        /// <summary>
        /// SharedFolder reads tp_folder_connected_*, and the names RemoveSharedFolder and
        /// SharedFolderOpen also map to connected-named resources.
        /// </summary>
        public static DPISprite SharedFolder {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_192);
            }
        }
        
        /// <summary>
        /// Open form of FavoriteFolder; the suffix order in the resource name is favorite_open, not
        /// open_favorite.
        /// </summary>
        public static DPISprite FavoriteFolderOpen {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_open_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_open_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_open_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_favorite_open_192);
            }
        }
        
        /// <summary>
        /// Reads tp_folder_connected_remove_*, the connected family with _remove placed before the
        /// size suffix.
        /// </summary>
        public static DPISprite RemoveSharedFolder {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_remove_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_remove_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_remove_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_remove_192);
            }
        }
        
        /// <summary>
        /// Open form of SharedFolder, tp_folder_connected_open_*; keep it in step with SharedFolder
        /// when resizing either.
        /// </summary>
        public static DPISprite SharedFolderOpen {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_open_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_open_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_open_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_folder_connected_open_192);
            }
        }
        
        /// <summary>
        /// DropArrow reads drop_arrow_lite_*, which has no tp_ prefix, so a search on tp_ alone
        /// misses it.
        /// </summary>
        public static DPISprite DropArrow {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.drop_arrow_lite_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.drop_arrow_lite_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.drop_arrow_lite_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.drop_arrow_lite_192);
            }
        }
        
        /// <summary>
        /// Reads tp_favorite_tree_*, a different family from tp_folder_favorite_* used by
        /// FavoriteFolder.
        /// </summary>
        public static DPISprite FavoritesTree {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_favorite_tree_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_favorite_tree_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_favorite_tree_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_favorite_tree_192);
            }
        }
        
        /// <summary>
        /// First of the S_ properties; each maps onto a tp_shortcut_ family, here
        /// tp_shortcut_empty_*.
        /// </summary>
        public static DPISprite S_Empty {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_empty_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_empty_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_empty_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_empty_192);
            }
        }
        
        /// <summary>
        /// S_0 through S_9 each read the tp_shortcut_ family with the same digit, so S_0 reads
        /// tp_shortcut_0_* and S_9 reads tp_shortcut_9_*.
        /// </summary>
        public static DPISprite S_0 {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_0_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_0_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_0_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_0_192);
            }
        }
        
        /// <summary>
        /// Digit 1 of the series: tp_shortcut_1_*, smallest size first like every other property.
        /// </summary>
        public static DPISprite S_1 {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_1_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_1_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_1_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_1_192);
            }
        }
        
        /// <summary>
        /// Digit 2 of the series: tp_shortcut_2_*.
        /// </summary>
        public static DPISprite S_2 {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_2_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_2_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_2_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_2_192);
            }
        }
        
        /// <summary>
        /// Digit 3 of the series: tp_shortcut_3_*.
        /// </summary>
        public static DPISprite S_3 {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_3_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_3_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_3_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_3_192);
            }
        }
        
        /// <summary>
        /// Digit 4 of the series: tp_shortcut_4_*.
        /// </summary>
        public static DPISprite S_4 {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_4_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_4_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_4_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_4_192);
            }
        }
        
        /// <summary>
        /// Digit 5 of the series: tp_shortcut_5_*.
        /// </summary>
        public static DPISprite S_5 {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_5_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_5_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_5_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_5_192);
            }
        }
        
        /// <summary>
        /// Digit 6 of the series: tp_shortcut_6_*.
        /// </summary>
        public static DPISprite S_6 {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_6_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_6_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_6_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_6_192);
            }
        }
        
        /// <summary>
        /// Digit 7 of the series: tp_shortcut_7_*.
        /// </summary>
        public static DPISprite S_7 {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_7_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_7_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_7_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_7_192);
            }
        }
        
        /// <summary>
        /// Digit 8 of the series: tp_shortcut_8_*.
        /// </summary>
        public static DPISprite S_8 {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_8_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_8_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_8_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_8_192);
            }
        }
        
        /// <summary>
        /// Last digit of the series, tp_shortcut_9_*; a further digit would need its own property
        /// here and four more resources.
        /// </summary>
        public static DPISprite S_9 {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_9_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_9_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_9_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_9_192);
            }
        }
        
        /// <summary>
        /// S_NewMail reads tp_shortcut_new_mail_*; the camel-case property name becomes snake case
        /// in the resource name.
        /// </summary>
        public static DPISprite S_NewMail {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_new_mail_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_new_mail_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_new_mail_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_new_mail_192);
            }
        }
        
        /// <summary>
        /// Reads tp_shortcut_forward_* in the usual 96, 120, 144, 192 order.
        /// </summary>
        public static DPISprite S_Forward {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_forward_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_forward_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_forward_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_forward_192);
            }
        }
        
        /// <summary>
        /// Reads tp_shortcut_reply_*; S_ReplyAll below uses the separate tp_shortcut_reply_all_*
        /// family.
        /// </summary>
        public static DPISprite S_Reply {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_192);
            }
        }
        
        /// <summary>
        /// Reads tp_shortcut_reply_all_*, which shares the tp_shortcut_reply prefix with S_Reply,
        /// so a search on that prefix finds both families.
        /// </summary>
        public static DPISprite S_ReplyAll {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_all_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_all_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_all_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_shortcut_reply_all_192);
            }
        }
        
        /// <summary>
        /// Close reads close_*, with no tp_ prefix, like DropArrow.
        /// </summary>
        public static DPISprite Close {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.close_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.close_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.close_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.close_192);
            }
        }
        
        /// <summary>
        /// Reads tp_search_*; the same four-size rule applies, so adding a size means adding a
        /// resource and a lambda for every property.
        /// </summary>
        public static DPISprite Search {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_search_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_search_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_search_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_search_192);
            }
        }
        
        /// <summary>
        /// Last property: Splitter reads tp_splitter_*, and like the rest it builds a new sprite
        /// each time it is read.
        /// </summary>
        public static DPISprite Splitter {
            get {
                return new DPISprite(
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_splitter_96,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_splitter_120,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_splitter_144,
                    () => ObroVik.AddIns.olTemplatePhrases.AddinImages.tp_splitter_192);
            }
        }
    }
}
