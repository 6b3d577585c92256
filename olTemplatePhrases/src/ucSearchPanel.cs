/*
 * Provides a search box built on a DevExpress combo box that remembers past search texts in
 * Settings and reports what the user types after a short pause. The constructor builds the
 * controls, scales fonts, item height and button images for the current DPI, loads the saved text
 * and history from Settings, and only then attaches the edit and focus handlers. Each edit
 * restarts timerSearch, whose tick raises SearchTextChanghed with the current text. Leaving the
 * box saves the text and moves it to the top of the history list, which is written back to
 * Settings. Escape, Return and Down are handled in ProcessCmdKey, and the drop-down list is
 * repositioned and owner-drawn with a DPI-scaled indent.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.OL;
using ObroVik.AddIns.Styles;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

namespace olTemplatePhrases
{
    [ComVisible(false)]
    public class ucSearchPanel : UserControl
    {
        /// <summary>
        /// Setting a new value rescales the box through setDPI and repaints; assigning the value it
        /// already holds does nothing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DPI
        {
            get
            {
                // -1 means no DPI was assigned, so the value comes from DPIUtils.
                if (dpi == -1)
                    return Convert.ToInt32(DPIUtils.DPI);
                return dpi;

            }
            set
            {
                if (dpi == value)
                {
                    return;
                }

                dpi = value;
                setDPI();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Unlike DPI, changing this value does not call setDPI or repaint.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float DPIFactor
        {
            get
            {
                return dpiFactor;
            }
            set
            {
                if (dpiFactor == value)
                {
                    return;
                }
                dpiFactor = value;
            }
        }

        public ucSearchPanel()
        {
            InitializeComponent();

            // Clearing first means the box is empty unless loadItems finds saved text in Settings.
            textBoxSearch.EditValue = null;
            initControls();
            // Runs after loadItems has restored the saved text, so the placeholder color and clear
            // button match that text from the start.
            updateSearchState();

            // Handlers are attached only after the initial value is set, so loading doesn't start
            // the timer or raise SearchTextChanghed.
            textBoxSearch.Enter += onTextBoxSearch_Enter;
            textBoxSearch.LostFocus += onSearchTextBoxLostFocus;
            textBoxSearch.EditValueChanged += onSearchEditValueChanged;
            textBoxSearch.KeyDown += onSearchKeyDown;

            this.BorderStyle = BorderStyle.None;


        }

        int dpi = -1;
        float dpiFactor = 1;

        /// <summary>
        /// Static, so it is shared by every instance and holds the value from whichever panel last
        /// ran setDPI.
        /// </summary>
        private static int defaultComboBoxItemsIndent = 28;

        /// <summary>
        /// Called from initControls and from the DPI setter. Buttons are addressed by index, so
        /// reordering them in InitializeComponent would put the wrong widths and images on them.
        /// </summary>
        private void setDPI()
        {
            defaultComboBoxItemsIndent = DPIUtils.GetDPISize(28, DPI);

            // One cached font is given to all four appearance states, so the text size stays the
            // same whether the box is normal, focused, disabled or dropped down.
            Font selectedFont = CachedFonts.GetFont(adxSkinOL.DefaultFont, this.DPI);

            textBoxSearch.Properties.Appearance.Font = selectedFont;
            textBoxSearch.Properties.AppearanceDisabled.Font = selectedFont;
            textBoxSearch.Properties.AppearanceDropDown.Font = selectedFont;
            textBoxSearch.Properties.AppearanceFocused.Font = selectedFont;
            textBoxSearch.Properties.DropDownItemHeight = DPIUtils.GetDPISize(24, DPI);

            // Button positions follow the AddRange order in InitializeComponent: 0 is clear (tag
            // 1), 1 is the drop arrow (tag 2), 2 is search (tag 3).
            textBoxSearch.Properties.Buttons[0].Width = DPIUtils.GetDPISize(24, DPI);
            textBoxSearch.Properties.Buttons[0].Image = AddinDPISprites.Close.GetImage(DPI);
            textBoxSearch.Properties.Buttons[1].Width = DPIUtils.GetDPISize(24, DPI);
            textBoxSearch.Properties.Buttons[1].Image = ObroVik.AddIns.Common.DPISprites.DropArrow.GetImage(DPI);
            textBoxSearch.Properties.Buttons[2].Width = DPIUtils.GetDPISize(24, DPI);
            textBoxSearch.Properties.Buttons[2].Image = AddinDPISprites.Search.GetImage(DPI);
        }

        private void onTextBoxSearch_Enter(object sender, EventArgs e)
        {
            updateSearchState();
        }

        /// <summary>
        /// setDPI runs before loadItems, so fonts and sizes are already scaled when the saved text
        /// and history go into the box.
        /// </summary>
        private void initControls()
        {
            setDPI();

            textBoxSearch.ForeColor = Styles.DefaultTextColor;

            loadItems();
        }

        private void loadItems()
        {
            // In design mode Settings is not read, so the designer shows an empty box with no
            // history.
            if (DesignMode)
                return;

            // Setting EditValue here does not start the search timer, because the EditValueChanged
            // handler is not attached yet when the constructor calls this.
            textBoxSearch.EditValueChanging -= onSearchEditValueChanged;
            textBoxSearch.EditValue = Settings.SearchText;
            textBoxSearch.EditValueChanging += onSearchEditValueChanged;
            
            // The list is cleared before AddRange, so a second call replaces the history instead
            // of appending a copy.
            textBoxSearch.Properties.Items.Clear();
            textBoxSearch.Properties.Items.AddRange(Settings.SearchTextItems);
        }

        /// <summary>
        /// Padding is set again each time the panel is shown, which replaces any other padding a
        /// host gave it while it was hidden.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // The 1 px padding lets the panel's gray back color show as a border around the
                // docked combo box.
                this.Padding = new Padding(1);
            }
        }

        internal string TextToSearch
        {
            get
            {
                // A null value is read as "", so callers never get null.
                if(textBoxSearch.EditValue != null) return textBoxSearch.EditValue.ToString();
                return "";
            }
        }

        /// <summary>
        /// Chooses the placeholder or normal text color and shows or hides the clear button,
        /// depending on whether TextToSearch is empty. Called on enter, on leave and on each edit.
        /// </summary>
        private void updateSearchState()
        {
            if (string.IsNullOrEmpty(TextToSearch))
            {
                textBoxSearch.Properties.Appearance.ForeColor = Styles.PlaceholderTextColor;
                // The clear button is shown only when there is text to clear.
                textBoxSearch.Properties.Buttons[0].Visible = false;
            }
            else
            {
                textBoxSearch.Properties.Appearance.ForeColor = Styles.DefaultTextColor;
                textBoxSearch.Properties.Buttons[0].Visible = true;
            }
        }

        /// <summary>
        /// Leaving the box is what commits a search to history; typing alone only raises the timed
        /// event.
        /// </summary>
        private void onSearchTextBoxLostFocus(object sender, EventArgs e)
        {
            updateSearchState();
            addItemToHistory(TextToSearch);
        }

        private void onSearchEditValueChanged(object sender, EventArgs e)
        {
            if (this.textBoxSearch == null)
                return;

            updateSearchState();

            // Restarting on every change means SearchTextChanghed fires once, 250 ms after the
            // last keystroke.
            timerSearch.Stop();
            timerSearch.Start();
        }

        private void onSearchImageClick(object sender, EventArgs e)
        {
            updateSearchState();
            textBoxSearch.Focus();
        }

        /// <summary>
        /// Runs before the combo box handles the key. Example: with the list closed and "abc" in
        /// the box, Escape sets EditValue to null and returns true, and the edit handler then
        /// restarts the timer, so subscribers later receive "".
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While the history list is open, Escape and Return only close it and are consumed.
            var popupControl = (textBoxSearch as IPopupControl)?.PopupWindow;
            if (popupControl != null && popupControl.Visible)
            {
                if (keyData == Keys.Escape || keyData == Keys.Return)
                {
                    textBoxSearch.ClosePopup();
                    return true;
                }
            }
            else
            {
                // This branch covers both a closed list and a box with no popup window yet.
                if (keyData == Keys.Escape)
                {
                    // Escape clears the text first; only a second Escape on an empty box reaches
                    // the base handler.
                    if (textBoxSearch.EditValue != null)
                    {
                        textBoxSearch.EditValue = null;
                        return true;
                    }
                    return base.ProcessCmdKey(ref msg, keyData);
                }
                else if (keyData == Keys.Down)
                {
                    // Down opens the history list when it is closed.
                    textBoxSearch.ShowPopup();
                    return true;
                }
            }
            // Any other key, including Return while the list is closed, goes to the default
            // handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void onSearchKeyDown(object sender, KeyEventArgs e)
        {
            // Forwards keys typed in the combo box to this control's KeyDown subscribers.
            OnKeyDown(e);
        }

        private void onTimerSearch_Tick(object sender, EventArgs e)
        {
            // Stopping first limits it to one event per pause.
            timerSearch.Stop();
            // The text is read when the timer ticks, so the event carries the latest value, not
            // the one that started the timer.
            SearchTextChanghed?.Invoke(TextToSearch);
        }

        public delegate void SearchHandler(string textToSearch);

        [Category("Custom")]
        [Browsable(true)]
        public event SearchHandler SearchTextChanghed;

        /// <summary>
        /// The only caller passes TextToSearch, so the saved text and the history entry are the
        /// same string. Example: with history [b, a] and text "a", IndexOf returns 1, "a" is
        /// removed and reinserted at 0, and [a, b] is saved.
        /// </summary>
        private void addItemToHistory(string text)
        {
            // This runs even for empty text, so clearing the box also clears the saved search
            // text.
            Settings.SearchText = TextToSearch;
            if (!string.IsNullOrEmpty(text))
            {
                int existIndex = textBoxSearch.Properties.Items.IndexOf(text);
                // An existing entry moves to the top rather than being duplicated, so the list
                // runs from newest to oldest.
                if (existIndex != -1)
                {
                    string existValue = textBoxSearch.Properties.Items[existIndex].ToString();
                    textBoxSearch.Properties.Items.Remove(existValue);
                }
                textBoxSearch.Properties.Items.Insert(0, text);

                // The whole list is written back after every addition, with no limit on its
                // length.
                string[] items = new string[textBoxSearch.Properties.Items.Count];
                // Each item is copied as a string into a new array, which replaces
                // Settings.SearchTextItems as a whole.
                for (int i = 0; i < textBoxSearch.Properties.Items.Count; i++)
                {
                    items.SetValue(textBoxSearch.Properties.Items[i].ToString(), i);
                }
                Settings.SearchTextItems = items;
            }
        }

        /// <summary>
        /// Only glyph buttons are handled, and the button's Tag tells them apart.
        /// </summary>
        private void onTextBoxSearch_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind != ButtonPredefines.Glyph) return;

            // The cast requires Tag to be a boxed short, as set in InitializeComponent. Tag 2, the
            // drop arrow, has no case here.
            switch ((short)e.Button.Tag)
            {
                case 1:
                    // Setting null raises EditValueChanged, so the clear button also hides itself
                    // and starts the timer that sends "" to subscribers.
                    textBoxSearch.EditValue = null;
                    break;
                
                case 3:
                    // Focuses the box and moves the selection start to the end of its text.
                    textBoxSearch.Focus();
                    textBoxSearch.Select(textBoxSearch.Text.Length, textBoxSearch.Text.Length);
                    break;
            }
        }

        /// <summary>
        /// Only the in-memory list is emptied here; Settings.SearchTextItems stays as it was until
        /// the next addItemToHistory writes the new, shorter list.
        /// </summary>
        private void onTextBoxSearch_BeforePopup(object sender, EventArgs e)
        {
            // The flag is used up once: the list is emptied before this popup and the flag is
            // reset.
            if (Settings.ClearSearch)
            {
                textBoxSearch.Properties.Items.Clear();
                Settings.ClearSearch = false;
            }
        }

        private void onTextBoxSearch_Popup(object sender, EventArgs e)
        {
            Control popupControl = (sender as IPopupControl).PopupWindow;
            // The popup is moved 2 px left and 1 px up and widened by 2 px so it lines up with the
            // panel's 1 px border.
            popupControl.Location = this.textBoxSearch.PointToScreen(new Point(this.textBoxSearch.Location.X - 2, this.textBoxSearch.Bottom - 1));
            popupControl.Size = new Size(popupControl.Width + 2, popupControl.Height);
        }

        /// <summary>
        /// Example: if defaultComboBoxItemsIndent is 28 and an item is 300 px wide and 24 px high,
        /// the text is drawn in a 272 x 23 rectangle starting 28 px in, with an ellipsis if it does
        /// not fit.
        /// </summary>
        private void onTextBoxSearch_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            // The background fills the whole item, including the indent area, so the highlight
            // spans the full row.
            Rectangle textBorder = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
            e.Appearance.DrawBackground(e.Cache, textBorder);

            // Text is indented by the DPI-scaled amount, with 28 px as the base.
            Rectangle textBounds = new Rectangle(e.Bounds.X + defaultComboBoxItemsIndent, e.Bounds.Y,
                                                e.Bounds.Width - defaultComboBoxItemsIndent, e.Bounds.Height - 1);
            TextRenderer.DrawText(e.Graphics, e.Item.ToString(), e.Appearance.Font, textBounds,
                e.Appearance.ForeColor,
                TextFormatFlags.EndEllipsis | TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix 
                | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
            // Marks the item as drawn, so the default rendering is skipped.
            e.Handled = true;
        }

        /// <summary>
        /// timerSearch is created with this container, so disposing the container in Dispose
        /// releases the timer too.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.ComboBoxEdit textBoxSearch;
        private System.Windows.Forms.Timer timerSearch;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The glyph buttons get short tags 1 to 3, which ButtonClick reads; their
        /// initial widths, images and fonts are replaced by setDPI. NullText is the placeholder
        /// shown while EditValue is null, and the timer interval sets the typing pause before
        /// SearchTextChanghed is raised.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucSearchPanel));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            this.textBoxSearch = new DevExpress.XtraEditors.ComboBoxEdit();
            this.timerSearch = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSearch.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSearch.EditValue = null;
            this.textBoxSearch.EnterMoveNextControl = true;
            this.textBoxSearch.Location = new System.Drawing.Point(1, 1);
            this.textBoxSearch.Name = "searchTextBox";
            this.textBoxSearch.Properties.ActionButtonIndex = 1;
            this.textBoxSearch.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxSearch.Properties.Appearance.Options.UseFont = true;
            this.textBoxSearch.Properties.AppearanceDisabled.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxSearch.Properties.AppearanceDisabled.Options.UseFont = true;
            this.textBoxSearch.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxSearch.Properties.AppearanceDropDown.Options.UseFont = true;
            this.textBoxSearch.Properties.AppearanceDropDown.Options.UseTextOptions = true;
            this.textBoxSearch.Properties.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.textBoxSearch.Properties.AppearanceDropDown.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.textBoxSearch.Properties.AppearanceFocused.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxSearch.Properties.AppearanceFocused.Options.UseFont = true;
            this.textBoxSearch.Properties.AutoComplete = false;
            this.textBoxSearch.Properties.AutoHeight = false;
            this.textBoxSearch.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textBoxSearch.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, " ", 30, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("searchTextBox.Properties.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", ((short)(1)), null, true),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, " ", 30, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, "", ((short)(2)), null, true),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 30, false, true, true, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, "", ((short)(3)), null, true)});
            this.textBoxSearch.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textBoxSearch.Properties.DropDownItemHeight = 24;
            this.textBoxSearch.Properties.HighlightedItemStyle = DevExpress.XtraEditors.HighlightStyle.Standard;
            this.textBoxSearch.Properties.LookAndFeel.SkinName = "White_buttons";
            this.textBoxSearch.Properties.NullText = "Search template";
            this.textBoxSearch.Size = new System.Drawing.Size(384, 41);
            this.textBoxSearch.TabIndex = 2;
            this.textBoxSearch.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.onTextBoxSearch_DrawItem);
            this.textBoxSearch.Popup += new System.EventHandler(this.onTextBoxSearch_Popup);
            this.textBoxSearch.BeforePopup += new System.EventHandler(this.onTextBoxSearch_BeforePopup);
            this.textBoxSearch.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.onTextBoxSearch_ButtonClick);
            // 
            // timerSearch
            // 
            this.timerSearch.Interval = 250;
            this.timerSearch.Tick += new System.EventHandler(this.onTimerSearch_Tick);
            // 
            // ucSearchPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.Controls.Add(this.textBoxSearch);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "ucSearchPanel";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(386, 43);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSearch.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
