/*
 * Models a folder node that owns a Templates collection of children and writes its expanded state
 * to storage as soon as that state changes. Setting Expanded calls commitChanges. commitChanges
 * turns the folder into a RawTemplateItem and passes it to SQLiteAccessor.updateRow, unless the
 * target file is read-only. The constructors differ only in which identity and tree fields they
 * fill.
 */
using System;
using System.IO;

namespace olTemplatePhrases
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FolderItem : BaseTemplateItem
    {
        private bool _expanded;
        private Templates _items;
        internal bool Expanded
        {
            get { return _expanded; }
            set
            {
                // Writes only on a real change, so assigning the current value touches no file.
                if (_expanded != value)
                {
                    _expanded = value;
                    commitChanges(info);
                }
            }
        }

        public void commitChanges(TemplateInfo info)
        {
            // commit changes immediately
            if (!String.IsNullOrEmpty(info.FileName))
            {
                // The item's own file is checked when info names one; otherwise the shared
                // templates database is checked. A read-only target makes the method return
                // without saving. File.GetAttributes throws if the path does not exist.
                if ((File.GetAttributes(info.FileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    return;
            }
            else if ((File.GetAttributes(Settings.TemplatesDatabase) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                return;

            SQLiteAccessor.updateRow(new RawTemplateItem(this), info);
        }

        internal Templates Items
        {
            get { return _items; }
            set { _items = value; }
        }

        internal FolderItem(): base()
        {
            _items =  new Templates(this);
            _items.Parent = this;
        }
        internal FolderItem(Guid id, String name, bool expanded) : this()
        {
            ID = id;
            Name = name;
            // The constructors set the field directly rather than Expanded, so building an object
            // never triggers a database write.
            _expanded = expanded;
        }
        public FolderItem(Guid id, String name, bool expanded, long parentId, long treeId, int position, TemplateInfo info) : this()
        {
            ID = id;
            Name = name;
            _expanded = expanded;
            TreeId = treeId;
            ParentId = parentId;
            Position = position;
            this.info = info;
        }
        /// <summary>
        /// Any argument that is not a FolderItem keeps the fresh defaults, including a new ID. Even
        /// for a FolderItem, tree ids, Position and info are not copied.
        /// </summary>
        internal FolderItem(Object folderObj) : this()
        {
            if (folderObj is FolderItem)
            {
                ID = (folderObj as FolderItem).ID;
                Name = (folderObj as FolderItem).Name;
                _expanded = (folderObj as FolderItem)._expanded;
                SearchIndex = (folderObj as FolderItem).SearchIndex;
            }
        }

        internal void FillContent(Guid id, String name, bool expanded)
        {
            ID = id;
            Name = name;
            _expanded = expanded;
        }
        public override String ToString()
        {
            return $"FolderItem:{Name}";
        }
    }
}
