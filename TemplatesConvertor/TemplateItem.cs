/*
 * Represents a single template: identity, tree placement, name, plain and rich text, timestamps,
 * smart tag, shortcut, image indices and a usage count. Setters only store values, and nothing
 * reaches the database until commitChanges runs. That method writes the rich-text body through
 * SQLiteAccessor.updateRtf, keyed by RtfId, and then writes the row through a RawTemplateItem
 * snapshot. The rich-text body is split between two places: setters and constructors fill the
 * public _rtfText field, while the RtfText getter queries SQLiteAccessor.getRtfTemplate. Assigning
 * ImageIndex also rewrites ShortCut.
 */
using System;
using System.Collections.Generic;

namespace TemplatesConvertor
{
    /// <summary>
    /// Describes a single Template
    /// </summary>
    public class TemplateItem
    {
        #region member data
        // item id
        private Guid _id = Guid.NewGuid();

        /// <summary>
        /// Defaults differ from FolderItem's: here the tree id starts at -1 and the parent id at 0.
        /// </summary>
        private long _treeId = -1;
        private long _parentId;
        /// <summary>
        /// Stays -1 unless the long constructor or the setter assigns it, and it is passed as-is as
        /// the key for the rich-text reads and writes.
        /// </summary>
        private long _rtfId = -1;

        // main text name of this item
        private string _name = String.Empty;
        // main text of the template
        private string _text = String.Empty;
        /// <summary>
        /// Holds the pending rich-text body that commitChanges writes out; RawTemplateItem copies
        /// it directly, avoiding the database-reading getter.
        /// </summary>
        public string _rtfText = String.Empty;

        // time when this item was put into the group from the file
        private DateTime _created = DateTime.Now;
        // last modification (add or delete item in the group)
        private DateTime _modified = DateTime.Now;
        private DateTime _used = DateTime.Now;

        // default smart tag of this item
        private string _smartTag = String.Empty;
        // keyboard shortcut for item
        private string _shortCut = String.Empty;

        // index of image in the imagelist that is used in the list to display item icon
        private int _imageIndex = -1;
        /// <summary>
        /// Second image index, copied along with the first but with no effect on ShortCut.
        /// </summary>
        private int _imageIndex2 = -1;
        private int _position;

        private int _count = 0;

        private List<string> _attachmentsPath;

        /// <summary>
        /// Set only by the long constructor; otherwise it holds the enum default, which the RtfText
        /// getter passes to the database read.
        /// </summary>
        public TemplateStatus _status;
        #endregion

        #region Constructor
        /// <summary>
        /// Keeps every field default, including a fresh Guid and the current time for all three
        /// timestamps.
        /// </summary>
        internal TemplateItem(){}
        #endregion

        #region Properties

        public long TreeId
        {
            get { return _treeId; }
            set { _treeId = value; }
        }

        public long ParentId
        {
            get { return _parentId; }
            set { _parentId = value; }
        }

        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public long RtfId
        {
            get { return _rtfId; }
            set { _rtfId = value; }
        }

        internal Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Name, main text of the item
        /// </summary>
        internal string Name
        {
            get { return _name; }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Main text of the template
        /// </summary>
        internal string Text
        {
            get { return _text; }
            set
            {
                _text = value;
            }
        }

        internal string RtfText
        {
            get
            {
                // Each read queries the database with RtfId and _status. It never reads _rtfText,
                // where the setter stores its value; commitChanges is what writes that value out.
                return SQLiteAccessor.getRtfTemplate(this.RtfId, _status);
            }
            set
            {
                _rtfText = value;
            }
        }

        /// <summary>
        /// Date and time when this item was put into the group
        /// </summary>
        internal DateTime Created
        {
            get { return _created; }
            set
            {
                _created = value;
            }
        }

        /// <summary>
        /// Date and time as the latest modified
        /// </summary>
        internal DateTime Modified
        {
            get { return _modified; }
            set
            {
                _modified = value;
            }
        }

        /// <summary>
        /// Date and time in which the template was used last time
        /// </summary>
        internal DateTime Used
        {
            get { return _used; }
            set
            {
                _used = value;
            }
        }

        /// <summary>
        /// SmartTag of the template
        /// </summary>
        internal string SmartTag
        {
            get { return _smartTag; }
            set
            {
                _smartTag = value;
            }
        }

        /// <summary>
        /// ShortCut of the template
        /// </summary>
        internal string ShortCut
        {
            get { return _shortCut; }
            set
            {
                _shortCut = value;
            }
        }

        /// <summary>
        /// Image index of image for item
        /// </summary>
        internal int ImageIndex
        {
            get { return _imageIndex; }
            set
            {
                _imageIndex = value;

                // Assigning an index also overwrites _shortCut. Indices 2 through 11 map to
                // Ctrl+Shift+1 through Ctrl+Shift+9 and then Ctrl+Shift+0, 12 to 15 map to mail
                // actions, and anything else maps to empty. For example, ImageIndex = 11 yields
                // Ctrl+Shift+0, while ImageIndex = -1 erases a shortcut set earlier, so set
                // ShortCut after ImageIndex to keep a custom one.
                switch (value)
                {
                    case 2:
                        {
                            _shortCut = "Ctrl+Shift+1";
                            break;
                        }
                    case 3:
                        {
                            _shortCut = "Ctrl+Shift+2";
                            break;
                        }
                    case 4:
                        {
                            _shortCut = "Ctrl+Shift+3";
                            break;
                        }
                    case 5:
                        {
                            _shortCut = "Ctrl+Shift+4";
                            break;
                        }
                    case 6:
                        {
                            _shortCut = "Ctrl+Shift+5";
                            break;
                        }
                    case 7:
                        {
                            _shortCut = "Ctrl+Shift+6";
                            break;
                        }
                    case 8:
                        {
                            _shortCut = "Ctrl+Shift+7";
                            break;
                        }
                    case 9:
                        {
                            _shortCut = "Ctrl+Shift+8";
                            break;
                        }
                    case 10:
                        {
                            _shortCut = "Ctrl+Shift+9";
                            break;
                        }
                    case 11:
                        {
                            _shortCut = "Ctrl+Shift+0";
                            break;
                        }
                    case 12:
                        {
                            _shortCut = "New mail";
                            break;
                        }
                    case 13:
                        {
                            _shortCut = "Reply";
                            break;
                        }
                    case 14:
                        {
                            _shortCut = "Reply to all";
                            break;
                        }
                    case 15:
                        {
                            _shortCut = "Forward";
                            break;
                        }
                    // Covers -1 and any index outside 2 to 15, clearing the shortcut.
                    default:
                        {
                            _shortCut = String.Empty;
                            break;
                        }
                    
                }
            }
        }

        /// <summary>
        /// Image index of image for item
        /// </summary>
        internal int ImageIndex2
        {
            get { return _imageIndex2; }
            set
            {
                _imageIndex2 = value;
            }
        }

        internal int Count
        {
            get { return _count; }
            set
            {
                _count = value;
            }
        }

        /// <summary>
        /// Stored only in memory; RawTemplateItem does not copy it, so commitChanges does not
        /// persist it.
        /// </summary>
        internal string RecycleFullPath
        {
            get { return _recycleFullPath; }
            set { _recycleFullPath = value; }
        }

        private string _recycleFullPath = String.Empty;

        #endregion

        #region Methods

        /// <summary>
        /// Assigns fields directly, so the ImageIndex shortcut mapping does not run and the given
        /// shortCut is kept; RtfId, tree ids, position and status stay at their defaults.
        /// </summary>
        internal TemplateItem(Guid id, string name, string text, string smartTag, string shortCut, DateTime created, 
                    DateTime used, DateTime modified, int imageIndex, int imageIndex2, int count, string rtfText)
        {
            _id = id;
            _name = name;
            _text = text;
            _smartTag = smartTag;
            _shortCut = shortCut;
            _created = created;
            _used = used;
            _modified = modified;
            _imageIndex = imageIndex;
            _imageIndex2 = imageIndex2;
            _count = count;
            _rtfText = rtfText;
        }

        /// <summary>
        /// Takes RtfId instead of the body and leaves _rtfText empty. The body is then read through
        /// RtfText, while commitChanges writes whatever _rtfText holds at that time.
        /// </summary>
        internal TemplateItem(Guid id, string name, string text, string smartTag, string shortCut, DateTime created,
            DateTime used, DateTime modified, int imageIndex, int imageIndex2, int count, long rtfId, long treeId, long parentId, int position, TemplateStatus status)
        {
            _id = id;
            _name = name;
            _text = text;
            _smartTag = smartTag;
            _shortCut = shortCut;
            _created = created;
            _used = used;
            _modified = modified;
            _imageIndex = imageIndex;
            _imageIndex2 = imageIndex2;
            _count = count;
            _rtfId = rtfId;
            _treeId = treeId;
            _parentId = parentId;
            _position = position;
            _status = status;
        }

        /// <summary>
        /// Makes New template
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="text">Text</param>
        /// <param name="smartTag">SmartTag</param>
        /// <param name="shortCut">Shortcut</param>
        internal void NewTemplate(string name, string text, string smartTag, string shortCut)
        {
            // Gives the item a new Guid and resets all three timestamps to now; image indices,
            // count, rich text and tree placement are left unchanged.
            _id = Guid.NewGuid();
            _name = name;
            _text = text;
            _smartTag = smartTag;
            _shortCut = shortCut;
            _created = DateTime.Now;
            _used = DateTime.Now;
            _modified = DateTime.Now;
        }

        /// <summary>
        /// Works like the first constructor but leaves _count alone; direct field assignment again
        /// bypasses the ImageIndex shortcut mapping.
        /// </summary>
        internal void FillContent(Guid id, string name, string text, string smartTag, string shortCut, DateTime created,
                    DateTime used, DateTime modified, int imageIndex, int imageIndex2, string rtfText)
        {
            _id = id;
            _name = name;
            _text = text;
            _smartTag = smartTag;
            _shortCut = shortCut;
            _created = created;
            _used = used;
            _modified = modified;
            _imageIndex = imageIndex;
            _imageIndex2 = imageIndex2;
            _rtfText = rtfText;
        }

        /// <summary>
        /// Created per instance and exposed without a setter, though callers can change its
        /// contents; RawTemplateItem does not copy it, so commitChanges does not persist it.
        /// </summary>
        private Dictionary<string, string> _whatToEnterValues = new Dictionary<string, string>();
        internal Dictionary<string, string> WhatToEnterValues
        {
            get
            {
                return _whatToEnterValues;
            }
        }

        public void commitChanges(TemplateStatus status)
        {
            // Writes the rich-text body first, then the row. Both calls use the same status, and
            // the row snapshot copies _rtfText and RtfId from this item.
            SQLiteAccessor.updateRtf(this.RtfId, this._rtfText, status);
            SQLiteAccessor.updateRow(new RawTemplateItem(this), status);
        }

        #endregion // Methods

    }//class TemplateItem
}
