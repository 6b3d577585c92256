/*
 * Represents a folder that groups templates, holding its tree placement, name, expanded state and
 * timestamps. Setting Name, Created or Modified writes the folder to the database at once:
 * commitChanges snapshots the current fields into a RawTemplateItem and passes it to
 * SQLiteAccessor.updateRow with Active status. Expanded writes only when its value changes, and it
 * reuses _status. TreeId, ParentId, Position, Items and RecycleFullPath only store values and
 * trigger no write.
 */
using System;

namespace TemplatesConvertor
{
    /// <summary>
    /// Describes a group of Templates
    /// </summary>
    public class FolderItem
    {
        #region member data
        private Guid _id = Guid.NewGuid();

        private long _treeId;
        /// <summary>
        /// Starts at -1 and stays so unless the full constructor or the ParentId setter assigns it.
        /// </summary>
        private long _parentId = -1;

        // main text name of this item
        private string _name = String.Empty;

        private bool _expanded = false;

        private Templates _items;

        private DateTime _created = DateTime.Now;
        private DateTime _modified = DateTime.Now;

        string _recycleFullPath = String.Empty;
        #endregion

        /// <summary>
        /// Only the full constructor sets this; otherwise it keeps the enum's default, which
        /// Expanded then passes when it commits.
        /// </summary>
        public TemplateStatus _status;

        #region Construction

        /// <summary>
        /// Unlike the other constructors, passes this folder to the Templates collection it
        /// creates.
        /// </summary>
        internal FolderItem() 
        { 
            _items = new Templates(this);
        }

        /// <summary>
        /// Leaves tree ids, position and status at their field defaults.
        /// </summary>
        internal FolderItem(Guid id, string name, bool expanded)
        {
            _items = new Templates();
            _id = id;
            _name = name;
            _expanded = expanded;
        }

        public FolderItem(
            Guid id
            , string name
            , bool expanded
            , long parentId
            , long treeId
            , int position
            , TemplateStatus status
            )
        {
            _items = new Templates();
            _id = id;
            _name = name;
            _expanded = expanded;
            _treeId = treeId;
            _parentId = parentId;
            _position = position;
            _status = status;
        }
        #endregion

        #region Properties

        public long TreeId { get { return _treeId; } set { _treeId = value; } }

        public long ParentId { get { return _parentId; } set { _parentId = value; } }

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
                // Writes on every assignment, even of an unchanged name, and forces Active status
                // whatever _status holds.
                commitChanges(TemplateStatus.Active);
            }
        }

        internal bool Expanded
        {
            get { return _expanded; }
            set
            {
                // Skips the database write when the state is unchanged.
                if (_expanded != value)
                {
                    _expanded = value;
                    commitChanges(_status);
                }
            }
        }

        public void commitChanges(TemplateStatus status)
        {
            // The snapshot is rebuilt on each call, so it reflects the fields as they are at this
            // moment.
            SQLiteAccessor.updateRow(new RawTemplateItem(this), status);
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
                commitChanges(TemplateStatus.Active);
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
                commitChanges(TemplateStatus.Active);
            }
        }
        private int _position;
        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        internal Templates Items
        {
            get { return _items; }
            set { _items = value; }
        }

        internal string RecycleFullPath
        {
            get { return _recycleFullPath; }
            set { _recycleFullPath = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Assigns the fields directly, bypassing the setters, so no database write occurs.
        /// </summary>
        internal void FillContent(Guid id, string name, bool expanded)
        {
            _id = id;
            _name = name;
            _expanded = expanded;
        }

        #endregion // Methods

    }//class FolderItem

}
