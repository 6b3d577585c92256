/*
 * Defines the in-memory model of phrase templates and the folders that hold them, and how each
 * item is written back to its SQLite store. Every item carries a TemplateInfo that names its
 * store: an empty FileName means the default Settings.TemplatesDatabase, and any other value names
 * an external database file. The store's read-only attribute is checked before a write, either
 * through TemplateInfo.ReadOnly or by reading the file attributes again at commit time. Folders
 * and templates are flattened into a RawTemplateItem before being handed to
 * SQLiteAccessor.updateRow, so one row shape serves both kinds. Template RTF bodies are fetched
 * lazily by RtfId the first time RtfText is read while still empty.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace olTemplatePhrases
{
    /// <summary>
    /// Identifies which store an item belongs to by Status flags and FileName, and caches whether
    /// that store file was read-only when the instance was built.
    /// </summary>
    public class TemplateInfo
    {
        internal string FileName { get; set; }
        internal bool ReadOnly { get; set; }

        /// <summary>
        /// Status is a flags value and is tested bitwise throughout, so it can hold Shared or
        /// Favorite alongside other flags.
        /// </summary>
        internal TemplateStatus Status { get; set; } = TemplateStatus.Active; 

        //original ctor
        public TemplateInfo() { }

        /// <summary>
        /// This ctor is to However templates FileName and Stauts, from BaseTemplateItem. 
        /// Templates(and FileName) are unique key in each ./local +./global map table.
        /// Only use in PopList parentfolder template-list. 
        /// </summary>
        /// <param name="templateObj"></param>
        public TemplateInfo(object templateObj)
        {
            // For null or any object that is not a BaseTemplateItem, every property keeps its
            // default: Active status, null FileName, ReadOnly false.
            if (templateObj != null && templateObj is BaseTemplateItem)
            {
                this.Status = (templateObj as BaseTemplateItem).info.Status;
                this.FileName = (templateObj as BaseTemplateItem).info.FileName;
                string localName = this.FileName;
                // A copied FileName of "" means the item lives in the default database, so the
                // else branch reads that file's attributes instead.
                if (localName != "")
                {
                    // When an external file no longer exists, ReadOnly is left false rather than
                    // read.
                    if (File.Exists(localName))
                        this.ReadOnly = (File.GetAttributes(localName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                }
                else
                {
                    this.ReadOnly = (File.GetAttributes(Settings.TemplatesDatabase) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                }
            }
        }

        /// <summary>
        /// An empty FileName selects the default database, so ReadOnly mirrors
        /// Settings.TemplatesDatabase; a non-empty name is read only when the file exists.
        /// </summary>
        public TemplateInfo(TemplateStatus status, string FileName = "")
        {

            this.Status = status;
            this.FileName = FileName;     
 
            //not a shared template, then get it by status or if it is a  Active only template
            if ((FileName == "")) 
            {
                this.ReadOnly = (File.GetAttributes(Settings.TemplatesDatabase) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
            }
            else
            {
                //external db can be removed accidently
                if (File.Exists(FileName))
                    this.ReadOnly = (File.GetAttributes(FileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
            }

            // Shared templates must come from an external file; for example, status Shared with
            // FileName "" throws here, after the default database attributes have already been
            // read above.
            if ((status & TemplateStatus.Shared) == TemplateStatus.Shared && FileName=="")
                throw new ArgumentException("Unknown file name for Shared templates");

        }

        public override string ToString()
        {
            return Status.ToString() + " : " + this.FileName;
        }
        /// <summary>
        /// Compares by Status and FileName only, not ReadOnly; with null-conditional access, two
        /// null operands compare equal and one null operand compares unequal.
        /// </summary>
        public static bool operator ==(TemplateInfo st1, TemplateInfo st2)
        {
            try
            {
                return st1?.Status == st2?.Status && st1?.FileName == st2?.FileName;
            }
            catch (Exception)
            {
                return st1.Equals(null);
            }
        }

        /// <summary>
        /// Mirrors operator ==: true when either Status or FileName differs, including when exactly
        /// one side is null.
        /// </summary>
        public static bool operator !=(TemplateInfo st1, TemplateInfo st2)
        {
            try
            {
                return st1?.Status != st2?.Status || st1?.FileName != st2?.FileName;
            }
            catch (Exception)
            {
                return !st1.Equals(null);
            }

        }


        /// <summary>
        /// Value equality on the same two fields as the operators, so two TemplateInfo objects for
        /// the same store with the same status are equal even if ReadOnly differs.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is TemplateInfo && (obj as TemplateInfo).Status== this.Status && (obj as TemplateInfo).FileName == this.FileName;
        }

        // override object.GetHashCode
        public override int GetHashCode()
        {
            return base.GetHashCode();
         }
    }

    /// <summary>
    /// Fields shared by folders and templates; TreeId and ParentId start at -1 and SearchIndex at
    /// 9999 until a loader or copy constructor sets them.
    /// </summary>
    public abstract class BaseTemplateItem
    {
        public int Position { get; set; }
        /// <summary>
        /// Every new instance gets a fresh Guid unless a constructor or FillContent overwrites it
        /// with a stored ID.
        /// </summary>
        internal Guid ID { get; set; } = Guid.NewGuid();
        /// <summary>
        /// This initializer runs for every item, so constructing any item reads the default
        /// database's attributes before a constructor may replace info.
        /// </summary>
        public TemplateInfo info = new TemplateInfo(TemplateStatus.Active, "");
        internal string Name { get; set; } = string.Empty;
        internal string Text { get; set; } = string.Empty;
        internal DateTime Created { get; set; } = DateTime.Now;
        internal DateTime Modified { get; set; } = DateTime.Now;
        internal long TreeId { get; set; } = -1;
        internal long ParentId { get; set; } = -1;
        internal int SearchIndex { get; set; } = 9999;

        /// <summary>
        /// RecycleFullpath will be string.empty when just search items,
        /// </summary>
        internal string RecycleFullPath { get; set; } = string.Empty;
    }

    /// <summary>
    /// Flat row shape passed to SQLiteAccessor.updateRow for both folders and templates; Expanded
    /// carries the folder state that TemplateItem has no place for.
    /// </summary>
    public class RawTemplateItem : TemplateItem
    {
        internal bool Expanded { get; set; }

        public RawTemplateItem() : base() { }

        /// <summary>
        /// Accepts either kind of item; FolderItem and TemplateItem are separate subclasses, so at
        /// most one branch runs, and any other object leaves the defaults in place.
        /// </summary>
        public RawTemplateItem(object objItem)
        {
            if (objItem is FolderItem)
            {
                FolderItem folder = (objItem as FolderItem);
                this.Expanded = folder.Expanded;
                // A folder has no shortcut, so ShortCutIndex is reused to store an icon chosen by
                // the expanded state.
                if (folder.Expanded)
                {
                    this.ShortCutIndex = (int)ShotCutFontIndex.Contact;
                }
                else
                {
                    this.ShortCutIndex = (int)ShotCutFontIndex.ContactGroup;
                }

                this.ID = folder.ID;
                this.Created = folder.Created;
                this.Modified = folder.Modified;
                this.Name = folder.Name;
                this.ParentId = folder.ParentId;
                this.TreeId = folder.TreeId;
                this.Position = folder.Position;
                this.info = folder.info;
                this.SearchIndex = (objItem as FolderItem).SearchIndex;
            }

            // A RawTemplateItem is itself a TemplateItem, so passing one here also takes this
            // branch.
            if (objItem is TemplateItem)
            {
                TemplateItem item = (objItem as TemplateItem);
                this.Created = item.Created;
                this.Modified = item.Modified;
                this.Name = item.Name;
                this.ParentId = item.ParentId;
                this.TreeId = item.TreeId;
                this.Text = item.Text;
                this.Count = item.Count;
                this.ID = item.ID;
                // ShortCutIndex is assigned before ShortCut because its setter rewrites the
                // shortcut text; assigning ShortCut afterwards keeps the source's stored text.
                this.ShortCutIndex = item.ShortCutIndex;
                this.Favorite = item.Favorite;
                this.ShortCut = item.ShortCut;
                this.SmartTag = item.SmartTag;
                this.Used = item.Used;
                // Reads the _rtfText field, not the RtfText property, so copying never triggers
                // the lazy database fetch; an unloaded body copies as empty.
                this.RtfText = item._rtfText;
                this.RtfId = item.RtfId;
                this.Position = item.Position;
                this.info = item.info;
                this.SearchIndex = (objItem as TemplateItem).SearchIndex;
            }
            return;
        }

        /// <summary>
        /// This constructor copies the property value from a folder.
        /// </summary>
        /// <param name="item"></param>
        public RawTemplateItem(FolderItem item)
        {
            // Unlike the object overload, this copy leaves SearchIndex at its default.
            this.Expanded = item.Expanded;
            if (item.Expanded)
            {
                this.ShortCutIndex = (int)ShotCutFontIndex.Contact;
            }
            else
            {
                this.ShortCutIndex = (int)ShotCutFontIndex.ContactGroup;
            }

            this.ID = item.ID;
            this.Created = item.Created;
            this.Modified = item.Modified;
            this.Name = item.Name;
            this.ParentId = item.ParentId;
            this.TreeId = item.TreeId;
            this.Position = item.Position;
            this.info = item.info;
        }
        /// <summary>
        /// This constructor copies the property value from a template.
        /// </summary>
        /// <param name="item"></param>
        public RawTemplateItem(TemplateItem item)
        {
            // Same copy order as the object overload, ShortCutIndex before ShortCut, but
            // SearchIndex is not copied.
            this.Created = item.Created;
            this.Modified = item.Modified;
            this.Name = item.Name;
            this.ParentId = item.ParentId;
            this.TreeId = item.TreeId;
            this.Text = item.Text;
            this.Count = item.Count;
            this.ID = item.ID;
            this.ShortCutIndex = item.ShortCutIndex;
            this.Favorite = item.Favorite;
            this.ShortCut = item.ShortCut;
            this.SmartTag = item.SmartTag;
            this.Used = item.Used;
            this.RtfText = item._rtfText;
            this.RtfId = item.RtfId;
            this.Position = item.Position;
            this.info = item.info;
        }

        public override string ToString()
        {
            return string.Format("{0} pos = {1}", this.Name, this.Position);
        }
    }

    /// <summary>
    /// A folder node whose child list is created with it; changing Expanded is written straight to
    /// the folder's store.
    /// </summary>
    public class FolderItem : BaseTemplateItem
    {
        bool _expanded = false;
        Templates _items;

        /// <summary>
        /// The setter persists only on a real change, so assigning the current value does no
        /// database work; constructors set _expanded directly to avoid a write.
        /// </summary>
        internal bool Expanded
        {
            get
            {
                return _expanded;
            }
            set
            {
                if (_expanded != value)
                {
                    _expanded = value;
                    this.commitChanges(info);
                }
            }
        }

        /// <summary>
        /// Checks the store's read-only attribute again on every call rather than trusting the
        /// cached TemplateInfo.ReadOnly, then writes the folder as a RawTemplateItem row.
        /// </summary>
        public void commitChanges(TemplateInfo info)
        {
            //readonly
            if (info.FileName != "")
            {
                if ((File.GetAttributes(info.FileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    return;
            }
            else if ((File.GetAttributes(Settings.TemplatesDatabase) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                return;

            SQLiteAccessor.updateRow(new RawTemplateItem(this), info);
        }
        /// <summary>
        /// The child collection is built in the constructor; the setter replaces it without
        /// updating its Parent.
        /// </summary>
        internal Templates Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
            }
        }

        /// <summary>
        /// Every other constructor chains here, so each folder starts with its own Templates
        /// collection whose Parent points back to the folder.
        /// </summary>
        internal FolderItem() : base()
        {
            _items = new Templates(this);
            _items.Parent = this;
        }

        /// <summary>
        /// Leaves info, TreeId, ParentId and Position at their defaults, the default database and
        /// -1.
        /// </summary>
        internal FolderItem(Guid id, string name, bool expanded)
            : this()
        {
            this.ID = id;
            this.Name = name;
            _expanded = expanded;
        }

        /// <summary>
        /// Full constructor used when a folder is rebuilt with its tree position and store; the
        /// supplied info replaces the default.
        /// </summary>
        public FolderItem(Guid id, string name, bool expanded, long parentId, long treeId, int position, TemplateInfo info)
            : this()
        {
            this.ID = id;
            this.Name = name;
            _expanded = expanded;

            this.TreeId = treeId;
            this.ParentId = parentId;
            this.Position = position;
            this.info = info;
        }

        /// <summary>
        /// Copies only identity, name, expanded state and search index; tree ids, position and info
        /// keep their defaults, and the child list is new and empty.
        /// </summary>
        internal FolderItem(object folderObj) : this()
        {
            if ((folderObj as FolderItem) != null)
            {
                this.ID = (folderObj as FolderItem).ID;
                this.Name = (folderObj as FolderItem).Name;
                _expanded = (folderObj as FolderItem)._expanded;
                this.SearchIndex = (folderObj as FolderItem).SearchIndex;
            }
        }
        /// <summary>
        /// Refills identity fields on an existing folder without going through the Expanded setter,
        /// so nothing is written.
        /// </summary>
        internal void FillContent(Guid id, string name, bool expanded)
        {
            this.ID = id;
            this.Name = name;
            _expanded = expanded;
        }

        public override string ToString()
        {
            return string.Format("FolderItem:{0}", this.Name);
        }
    }
    /// <summary>
    /// A phrase template with plain text, an RTF body kept apart under RtfId, a shortcut or trigger
    /// label and usage data.
    /// </summary>
    public class TemplateItem : BaseTemplateItem
    {
        /// <summary>
        /// Raw RTF cache; RawTemplateItem and the copy constructors read it directly to avoid the
        /// lazy load in RtfText.
        /// </summary>
        public string _rtfText = string.Empty;

        internal string RtfText
        {
            // An empty cache means not loaded yet, so the body is fetched from the item's store by
            // RtfId and cached; a body that is truly empty is fetched again on each read.
            get
            {
                //Ctor3 and ctor4 will not assign the value of _rtfText
                if (_rtfText == String.Empty)
                    _rtfText = SQLiteAccessor.getRtfTemplate(this.RtfId, info);
                return _rtfText;
            }
            set
            {
                _rtfText = value;
            }
        }

        private string _shortCut = string.Empty;

        internal string ShortCut
        {
            get
            {
                return _shortCut;
            }
            set
            {
                _shortCut = value;
            }
        }

        private int _imageIndex = -1;//ShortCutIndex
        /// <summary>
        /// Setting the index also rewrites _shortCut to the matching label, for example CtrlSfit3
        /// gives "Ctrl+Shift+3" and NewMail gives "New mail"; setting ShortCut does not change the
        /// index.
        /// </summary>
        internal int ShortCutIndex
        {
            get
            {
                return _imageIndex;
            }
            set
            {
                _imageIndex = value;
                switch (value)
                {
                    case (int)ShotCutFontIndex.CtrlSfit1:
                        this._shortCut = "Ctrl+Shift+1";
                        break;
                    case (int)ShotCutFontIndex.CtrlSfit2:
                        this._shortCut = "Ctrl+Shift+2";
                        break;
                    case (int)ShotCutFontIndex.CtrlSfit3:
                        this._shortCut = "Ctrl+Shift+3";
                        break;
                    case (int)ShotCutFontIndex.CtrlSfit4:
                        this._shortCut = "Ctrl+Shift+4";
                        break;
                    case (int)ShotCutFontIndex.CtrlSfit5:
                        this._shortCut = "Ctrl+Shift+5";
                        break;
                    case (int)ShotCutFontIndex.CtrlSfit6:
                        this._shortCut = "Ctrl+Shift+6";
                        break;
                    case (int)ShotCutFontIndex.CtrlSfit7:
                        this._shortCut = "Ctrl+Shift+7";
                        break;
                    case (int)ShotCutFontIndex.CtrlSfit8:
                        this._shortCut = "Ctrl+Shift+8";
                        break;
                    case (int)ShotCutFontIndex.CtrlSfit9:
                        this._shortCut = "Ctrl+Shift+9";
                        break;
                    case (int)ShotCutFontIndex.CtrlSfit0:
                        this._shortCut = "Ctrl+Shift+0";
                        break;
                    case (int)ShotCutFontIndex.NewMail:
                        this._shortCut = "New mail";
                        break;
                    case (int)ShotCutFontIndex.Reply:
                        this._shortCut = "Reply";
                        break;
                    case (int)ShotCutFontIndex.ReplyToAll:
                        this._shortCut = "Reply to all";
                        break;
                    case (int)ShotCutFontIndex.Forward:
                        this._shortCut = "Forward";
                        break;
                    // Any index outside the listed shortcut values, such as the default -1, clears
                    // the shortcut text.
                    default:
                        this._shortCut = String.Empty;
                        break;
                }
            }
        }

        private int _imageIndex2 = -1;

        //Favorite
        internal int Favorite
        {
            // Reports the Favorite index when either the Favorite status flag is set or the stored
            // index already equals Favorite; otherwise it returns the raw stored value.
            get
            {
                if((this.info.Status & TemplateStatus.Favorite) == TemplateStatus.Favorite || _imageIndex2== (int)ShotCutFontIndex.Favorite)
                    return (int)ShotCutFontIndex.Favorite;
                return _imageIndex2;
            }
            set
            {
                _imageIndex2 = value;
            }
        }

        private int _count;
        internal int Count
        {
            get
            {
                return _count;
            }
            set
            {
                _count = value;
            }
        }

        /// <summary>
        /// Only a getter is exposed, so callers fill this dictionary in place rather than replacing
        /// it.
        /// </summary>
        private Dictionary<string, string> _whatToEnterValues = new Dictionary<string, string>();
        internal Dictionary<string, string> WhatToEnterValues
        {
            get
            {
                return _whatToEnterValues;
            }
        }

        private List<string> _attachmentsPath = new List<string>();

        /// <summary>
        /// Key of the separate RTF record; -1 until a loader or copy constructor assigns it.
        /// </summary>
        public long RtfId { get; set; } = -1;

        internal DateTime Used { get; set; } = DateTime.Now;

        internal string SmartTag { get; set; } = string.Empty;

        /// <summary>
        /// Unlike FolderItem.commitChanges, this trusts the cached ReadOnly flag of the passed info
        /// instead of reading the file attributes again.
        /// </summary>
        public void commitChanges(TemplateInfo status)
        {
            if (status.ReadOnly)
                return;
            // Reading RtfText here may first load the body from the database when the cache is
            // empty, so the RTF record is written back unchanged in that case.
            SQLiteAccessor.updateRtf(RtfId, RtfText, status);
            SQLiteAccessor.updateRow(new RawTemplateItem(this), status);
        }

        //add template
        internal TemplateItem() : base() { }

        /// <summary>
        /// Sets the backing fields directly, so the given shortCut text is kept as is and not
        /// rebuilt from imageIndex.
        /// </summary>
        internal TemplateItem(Guid id, string name, string text, string smartTag, string shortCut, DateTime created,
            DateTime used, DateTime modified, int imageIndex, int imageIndex2, int count, string rtfText)
        {
            this.ID = id;
            this.Name = name;
            this.Text = text;
            this.SmartTag = smartTag;
            this._shortCut = shortCut;
            this.Created = created;
            this.Used = used;
            this.Modified = modified;
            this._imageIndex = imageIndex;
            this._imageIndex2 = imageIndex2;
            this._count = count;
            this._rtfText = rtfText;
        }

        /// <summary>
        /// Takes RtfId instead of the RTF text, so the body stays empty until RtfText is first
        /// read.
        /// </summary>
        internal TemplateItem(Guid id, string name, string text, string smartTag, string shortCut, DateTime created,
            DateTime used, DateTime modified, int imageIndex, int imageIndex2, int count, long rtfId, long treeId, long parentId, int position, TemplateInfo info)
        {
            this.ID = id;
            this.Name = name;
            this.Text = text;
            this.SmartTag = smartTag;
            this._shortCut = shortCut;
            this.Created = created;
            this.Used = used;
            this.Modified = modified;
            this._imageIndex = imageIndex;
            this._imageIndex2 = imageIndex2;
            this._count = count;
            this.RtfId = rtfId;
            this.TreeId = treeId;
            this.ParentId = parentId;
            this.Position = position;
            this.info = info;
        }

        /// <summary>
        /// Copies all fields except the cached RTF body, which is reloaded on demand through RtfId;
        /// a FolderItem argument leaves a blank template.
        /// </summary>
        public TemplateItem(BaseTemplateItem obj) : base()
        {
            if (obj is TemplateItem)
            {
                var temp = (obj as TemplateItem);
                this.ID = temp.ID;
                this.Name = temp.Name;
                this.Text = temp.Text;
                this.SmartTag = temp.SmartTag;
                this._shortCut = temp._shortCut;
                this.Created = temp.Created;
                this.Used = temp.Used;
                this.Modified = temp.Modified;
                this._imageIndex = temp._imageIndex;
                this._imageIndex2 = temp._imageIndex2;
                this._count = temp._count;
                this.RtfId = temp.RtfId;
                this.TreeId = temp.TreeId;
                this.ParentId = temp.ParentId;
                this.Position = temp.Position;
                this.info = temp.info;
                this.SearchIndex = temp.SearchIndex;
            }
        }

        public override string ToString()
        {
            return string.Format("TemplateItem:{0}", this.Name);
        }

        /// <summary>
        /// Refills an existing template in place; unlike the constructors, it leaves Count, tree
        /// position and info untouched.
        /// </summary>
        internal void FillContent(Guid id, string name, string text, string smartTag, string shortCut, DateTime created,
            DateTime used, DateTime modified, int imageIndex, int imageIndex2, string rtfText, long rtfID)
        {
            this.ID = id;
            this.Name = name;
            this.Text = text;
            this.SmartTag = smartTag;
            this._shortCut = shortCut;
            this.Created = created;
            this.Used = used;
            this.Modified = modified;
            this._imageIndex = imageIndex;
            this._imageIndex2 = imageIndex2;
            this._rtfText = rtfText;
            this.RtfId = rtfID;
        }
    }
}
