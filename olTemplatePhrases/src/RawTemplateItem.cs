/*
 * Flattens either a folder or a template into one row-shaped object that SQLiteAccessor.updateRow
 * can store. A folder stores its Expanded flag and also encodes it in ShortCutIndex. For example,
 * an expanded folder gets 0 and a collapsed one gets 1. A template copies its content and usage
 * fields such as Text, RtfText, Count, Used and ShortCut. The object-typed constructor chooses its
 * copy with type checks. The two typed constructors perform the same copies directly.
 */
using Word = Microsoft.Office.Interop.Word;
using DevExpress.XtraRichEdit;

namespace olTemplatePhrases
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RawTemplateItem : TemplateItem
    {
        internal bool Expanded { get; set; }
        public RawTemplateItem() : base() { }

        public RawTemplateItem(object objItem )
        {
            if (objItem is FolderItem)
            {
                var folder = objItem as FolderItem;
                // Reading Expanded only calls the getter, so building the row causes no commit.
                Expanded = folder.Expanded;
                if (folder.Expanded)
                    ShortCutIndex = 0;
                else
                    ShortCutIndex = 1;
                // copy common properties
                ID = folder.ID;
                Created = folder.Created;
                Modified = folder.Modified;
                Name = folder.Name;
                ParentId = folder.ParentId;
                TreeId = folder.TreeId;
                Position = folder.Position;
                info = folder.info;
                SearchIndex = folder.SearchIndex;
            }
            // A FolderItem never matches here, because it derives directly from BaseTemplateItem.
            // At most one branch runs. A null or unrelated argument leaves every base default in
            // place.
            if (objItem is TemplateItem)
            {
                var template = objItem as TemplateItem;
                Created = template.Created;
                Modified = template.Modified;
                Name = template.Name;
                ParentId = template.ParentId;
                TreeId = template.TreeId;
                Text = template.Text;
                Count = template.Count;
                ID = template.ID;
                ShortCutIndex = template.ShortCutIndex;
                Favorite = template.Favorite;
                ShortCut = template.ShortCut;
                SmartTag = template.SmartTag;
                Used = template.Used;
                // Copies the source's backing field _rtfText as stored, rather than going through
                // the source's RtfText accessor.
                RtfText = template._rtfText;
                RtfId = template.RtfId;
                Position = template.Position;
                info = template.info;
                SearchIndex = template.SearchIndex;
            }
        }

        /// <summary>
        /// Unlike the FolderItem branch of the object-typed constructor, this one does not copy
        /// SearchIndex. The row therefore keeps the default of 9999.
        /// </summary>
        public RawTemplateItem(FolderItem item) : base()
        {
            Expanded = item.Expanded;
            if (item.Expanded)
                ShortCutIndex = 0;
            else
                ShortCutIndex = 1;
            // copy common properties
            ID = item.ID;
            Created = item.Created;
            Modified = item.Modified;
            Name = item.Name;
            ParentId = item.ParentId;
            TreeId = item.TreeId;
            Position = item.Position;
            info = item.info;
        }

        /// <summary>
        /// Copies the same fields as the TemplateItem branch of the object-typed constructor,
        /// except SearchIndex, which keeps its default.
        /// </summary>
        public RawTemplateItem(TemplateItem item) : base()
        {
            Created = item.Created;
            Modified = item.Modified;
            Name = item.Name;
            ParentId = item.ParentId;
            TreeId = item.TreeId;
            Text = item.Text;
            Count = item.Count;
            ID = item.ID;
            ShortCutIndex = item.ShortCutIndex;
            Favorite = item.Favorite;
            ShortCut = item.ShortCut;
            SmartTag = item.SmartTag;
            Used = item.Used;
            RtfText = item._rtfText;
            RtfId = item.RtfId;
            Position = item.Position;
            info = item.info;
        }
        public override string ToString()
        {
            return $"{Name} pos = {Position}";
        }
    }
}
