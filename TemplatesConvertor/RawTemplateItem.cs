/*
 * Flattens a FolderItem or TemplateItem into one TemplateItem-shaped record with an added Expanded
 * flag. Both commitChanges methods hand this record to SQLiteAccessor.updateRow. Folder copies
 * take their image index from the expanded state. Template copies carry over the template's
 * fields, including the raw rich-text body and its id.
 */
namespace TemplatesConvertor
{
    /// <summary>
    ///  Template Item is describe a single template
    /// </summary>
    public class RawTemplateItem : TemplateItem
    {
        #region member data

        private bool _expanded;

        #endregion

        #region Construction

        /// <summary>
        /// Leaves all inherited fields at their TemplateItem defaults.
        /// </summary>
        public RawTemplateItem() { }

        /// <summary>
        /// Chosen only when the argument's static type matches neither typed overload. FolderItem
        /// does not derive from TemplateItem, so at most one branch below runs, and any other
        /// object, or null, leaves the defaults.
        /// </summary>
        public RawTemplateItem(object objItem)
        {
            if (objItem is FolderItem)
            {
                FolderItem items = objItem as FolderItem;
                this.Expanded = items.Expanded;
                #region ImageIndex
                // An expanded folder gets the open-folder image and a collapsed one the
                // closed-folder image; the ImageIndex setter also rewrites ShortCut from this
                // value.
                if (items.Expanded)
                {
                    this.ImageIndex =
                        (int)PopulateTreeView.ImageType.ImageOpenfolder;
                }
                else
                {
                    this.ImageIndex =
                        (int)PopulateTreeView.ImageType.ImageClosedfolder;
                }
                #endregion ImageIndex
                this.Created = items.Created;
                this.Modified = items.Modified;
                this.Name = items.Name;
                this.ParentId = items.ParentId;
                this.TreeId = items.TreeId;
                this.Position = items.Position;
            }

            if (objItem is TemplateItem)
            {
                TemplateItem item = objItem as TemplateItem;
                this.Created = item.Created;
                this.Modified = item.Modified;
                this.Name = item.Name;
                this.ParentId = item.ParentId;
                this.TreeId = item.TreeId;
                this.Text = item.Text;
                this.Count = item.Count;
                this.ID = item.ID;
                this.ImageIndex = item.ImageIndex;
                this.ImageIndex2 = item.ImageIndex2;
                this.ShortCut = item.ShortCut;
                this.SmartTag = item.SmartTag;
                this.Used = item.Used;
                // Copies the field rather than the RtfText property, whose getter reads from the
                // database instead of returning the pending body.
                this.RtfText = item._rtfText;
                this.RtfId = item.RtfId;
                this.Position = item.Position;
            }
        }

        public RawTemplateItem(FolderItem item)
        {
            this.Expanded = item.Expanded;
            #region ImageIndex
            if (item.Expanded)
            {
                this.ImageIndex =
                    (int)PopulateTreeView.ImageType.ImageOpenfolder;
            }
            else
            {
                this.ImageIndex =
                    (int)PopulateTreeView.ImageType.ImageClosedfolder;
            }
            #endregion ImageIndex
            this.Created = item.Created;
            this.Modified = item.Modified;
            this.Name = item.Name;
            this.ParentId = item.ParentId;
            this.TreeId = item.TreeId;
            this.Position = item.Position;
        }

        public RawTemplateItem(TemplateItem item)
        {
            this.Created = item.Created;
            this.Modified = item.Modified;
            this.Name = item.Name;
            this.ParentId = item.ParentId;
            this.TreeId = item.TreeId;
            this.Text = item.Text;
            this.Count = item.Count;
            this.ID = item.ID;
            this.ImageIndex = item.ImageIndex;
            this.ImageIndex2 = item.ImageIndex2;
            // ShortCut is copied after ImageIndex because the ImageIndex setter overwrites it;
            // reversing the order would replace the source shortcut with one derived from the
            // index.
            this.ShortCut = item.ShortCut;
            this.SmartTag = item.SmartTag;
            this.Used = item.Used;
            this.RtfText = item._rtfText;
            this.RtfId = item.RtfId;
            this.Position = item.Position;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Set only by the folder copies; template copies leave it false.
        /// </summary>
        internal bool Expanded
        {
            get { return _expanded; }
            set { _expanded = value; }
        }
        #endregion // Properties
    }//class RawTemplateItem
}
