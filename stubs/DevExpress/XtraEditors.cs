// Stand-in for DevExpress.XtraEditors (+ .Controls, .Repository): editors built on the nearest WinForms
// controls (TextBox, ComboBox, CheckBox, Panel, GroupBox, Splitter, Button) with the members the add-in calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Imitates DevExpress editors on top of the nearest WinForms controls. ComboBoxEdit creates
    /// its RepositoryItemComboBox and attaches it to itself, so Items, the list row height and the
    /// text-edit style act directly on the underlying ComboBox, and its list rows are owner-drawn
    /// through DrawItem.
    /// </summary>
    public enum HighlightStyle { Default, Standard }

    public enum ImageLocation { Default, MiddleCenter }

    /// <summary>An editor with a text box; the tree list's in-place editor is one.</summary>
    public class BaseEdit : TextBox
    {
    }

    public class TextEdit : BaseEdit
    {
    }

    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    public class ListBoxDrawItemEventArgs : EventArgs
    {
        internal ListBoxDrawItemEventArgs(Graphics graphics, Rectangle bounds, object item, AppearanceObject appearance)
        {
            Graphics = graphics;
            Cache = new GraphicsCache(graphics);
            Bounds = bounds;
            Item = item;
            Appearance = appearance;
        }

        public Graphics Graphics { get; }
        public GraphicsCache Cache { get; }
        public Rectangle Bounds { get; }
        public object Item { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }

    /// <summary>
    /// A combo box whose value is EditValue (the text typed or the item chosen). Its drop-down list is
    /// drawn through DrawItem; Properties holds the items and appearances.
    /// </summary>
    public class ComboBoxEdit : ComboBox, IPopupControl
    {
        private static readonly FieldInfo listField = typeof(ComboBox).GetField("listbox_ctrl", BindingFlags.NonPublic | BindingFlags.Instance);
        private object editValue;
        private bool settingText;

        public ComboBoxEdit()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            Properties = new RepositoryItemComboBox();
            Properties.Attach(this);
        }

        /// <summary>
        /// EditValueChanging carries plain EventArgs in this stub, so a handler cannot cancel the
        /// change, unlike DevExpress, whose ChangingEventArgs has Cancel.
        /// </summary>
        public event EventHandler EditValueChanging;
        public event EventHandler EditValueChanged;
        public event EventHandler BeforePopup;
        public event EventHandler Popup;
        /// <summary>
        /// ButtonClick is never raised in this stub, unlike DevExpress, which raises it when an
        /// editor button is clicked.
        /// </summary>
        public event ButtonPressedEventHandler ButtonClick;
        public new event ListBoxDrawItemEventHandler DrawItem;

        public RepositoryItemComboBox Properties { get; }

        /// <summary>Enter (with the list closed) moves the focus to the next control.</summary>
        public bool EnterMoveNextControl { get; set; }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value))
                    return;
                EditValueChanging?.Invoke(this, EventArgs.Empty);
                editValue = value;
                settingText = true;
                try { Text = editValue == null ? string.Empty : editValue.ToString(); }
                finally { settingText = false; }
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The open drop-down list (the list window the ComboBox keeps in listbox_ctrl), or null while it is closed.</summary>
        public Control PopupWindow
        {
            get
            {
                var list = listField?.GetValue(this) as Control;
                return list != null && list.Visible ? list : null;
            }
        }

        public void ShowPopup() { DroppedDown = true; }

        public void ClosePopup() { DroppedDown = false; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (!settingText)
                EditValue = Text;
        }

        protected override void OnDropDown(EventArgs e)
        {
            BeforePopup?.Invoke(this, e);
            base.OnDropDown(e);
            Popup?.Invoke(this, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && e.KeyCode == Keys.Enter && EnterMoveNextControl && !DroppedDown && Parent != null)
                Parent.SelectNextControl(this, true, true, true, true);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            bool selected = (e.State & DrawItemState.Selected) != 0;
            var dropDown = Properties.AppearanceDropDown;
            var appearance = new AppearanceObject
            {
                Font = dropDown.Options.UseFont ? dropDown.Font : Font,
                ForeColor = selected ? SystemColors.HighlightText : ForeColor,
                BackColor = selected ? SystemColors.Highlight : BackColor
            };
            object item = e.Index >= 0 && e.Index < Items.Count ? Items[e.Index] : Text;
            var args = new ListBoxDrawItemEventArgs(e.Graphics, e.Bounds, item, appearance);
            DrawItem?.Invoke(this, args);
            if (args.Handled)
                return;
            appearance.DrawBackground(args.Cache, e.Bounds);
            TextRenderer.DrawText(e.Graphics, Convert.ToString(item), appearance.Font, e.Bounds, appearance.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }
    }

    public class ImageComboBoxEdit : ComboBoxEdit
    {
    }

    public class CheckEdit : CheckBox
    {
    }

    /// <summary>A panel; BorderStyle and Appearance.BackColor show on the panel.</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle;

        public PanelControl()
        {
            BorderStyle = BorderStyles.Default;
            Appearance.ShowOn(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value.ToWinForms();
            }
        }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }

        public void EndInit() { }
    }

    public class SplitterControl : Splitter
    {
    }

    public class SimpleButton : Button
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple }

    internal static class BorderStylesExtensions
    {
        /// <summary>The WinForms border that shows a border style: none for NoBorder, else a single line.</summary>
        internal static BorderStyle ToWinForms(this BorderStyles style)
        {
            return style == BorderStyles.NoBorder ? BorderStyle.None : BorderStyle.FixedSingle;
        }
    }

    public enum ButtonPredefines { Combo, Glyph }

    public enum TextEditStyles { Standard, HideTextEditor }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { Kind = kind; }

        /// <summary>
        /// This stub keeps only kind, width, visibility, image and tag. DevExpress's EditorButton
        /// also keeps the caption, enabled state, side, image location, shortcut, appearance and
        /// tooltips it is given.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip,
            object tag, SuperToolTip superTip, bool enableImageTransparency)
        {
            Kind = kind;
            Width = width;
            Visible = visible;
            Image = image;
            Tag = tag;
        }

        public ButtonPredefines Kind { get; }
        public int Width { get; set; }
        public bool Visible { get; set; } = true;
        public Image Image { get; set; }
        public object Tag { get; set; }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }

    /// <summary>The items of a combo box editor: the combo box's own item list.</summary>
    public class ComboBoxItemCollection
    {
        private readonly ComboBox.ObjectCollection items;

        internal ComboBoxItemCollection(ComboBox.ObjectCollection items) { this.items = items; }

        public int Count { get { return items.Count; } }
        public object this[int index] { get { return items[index]; } }
        public void AddRange(object[] items) { this.items.AddRange(items); }
        public void Insert(int index, object item) { items.Insert(index, item); }
        public int IndexOf(object item) { return items.IndexOf(item); }
        public void Remove(object item) { items.Remove(item); }
        public void Clear() { items.Clear(); }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an editor.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public virtual void BeginInit() { }

        public virtual void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
    }

    /// <summary>Combo box settings; the item list, list row height and text-edit style act on the editor.</summary>
    public class RepositoryItemComboBox : RepositoryItemTextEdit
    {
        private ComboBoxEdit owner;
        private TextEditStyles textEditStyle;

        public RepositoryItemComboBox()
        {
            Buttons.Add(new EditorButton(ButtonPredefines.Combo));
        }

        public ComboBoxItemCollection Items { get; private set; }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public BorderStyles ButtonsStyle { get; set; }
        public int ActionButtonIndex { get; set; }
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public bool AutoComplete { get; set; } = true;
        public HighlightStyle HighlightedItemStyle { get; set; }
        /// <summary>
        /// NullText is only stored in this stub, so a null EditValue shows as empty text;
        /// DevExpress shows NullText in that case.
        /// </summary>
        public string NullText { get; set; }

        public int DropDownItemHeight
        {
            get { return owner.ItemHeight; }
            set { owner.ItemHeight = value; }
        }

        public TextEditStyles TextEditStyle
        {
            get { return textEditStyle; }
            set
            {
                textEditStyle = value;
                owner.DropDownStyle = value == TextEditStyles.HideTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        internal void Attach(ComboBoxEdit editor)
        {
            owner = editor;
            Items = new ComboBoxItemCollection(editor.Items);
            Appearance.ShowOn(editor);
        }

        /// <summary>The designer adds every button itself, so the default one goes.</summary>
        public override void BeginInit() { Buttons.Clear(); }
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
    }
}
