  /*
   * Shows and edits the options for the recent-templates list: how the list is sorted, how many
   * entries are kept, and a button that clears it. The constructor replaces the designer captions
   * with localized ones and then loads the current values from Settings. Edits in the combo box
   * and spinner reach Settings only when the host calls Commit. The clear button instead writes to
   * Settings at once. A DPI-derived padding is kept so that the SizeChanged handler can hold the
   * clear button against the right edge.
   */
  using ObroVik.AddIns.olTemplatePhrases;
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Drawing;
  using System.Runtime.InteropServices;
  using ObroVik.AddIns.Common;
  using System.Collections.Generic;
  using Localization = ObroVik.AddIns.olTemplatePhrases.Localization;

namespace olTemplatePhrases 
{
  [ComVisible(false)] public class ucOptionsRecent : UserControl
  {
	  private System.ComponentModel.IContainer components;

    #region construct-destruct
    public ucOptionsRecent()
    {
      InitializeComponent();
      // Runs before any DPI is assigned, so the padding comes from the system DPI through the DPI
      // getter.
      setDPI();
      buttonClearHistory.Text = Localization.ui.checkBoxClearRecentCaption;
      // The Value is set before the list is refilled, and the SelectedIndex assignment below then
      // chooses the caption that is shown.
      comboBoxSortRecentBy.Value = Localization.ui.comboBoxSortRecentByLast;
      // The items are replaced with localized captions in this order because the position of each
      // entry is the value stored in Settings.SortRecentBy: 0 is last used, 1 is frequency and 2
      // is name.
      comboBoxSortRecentBy.Items.Clear();
      comboBoxSortRecentBy.Items.AddRange(new object[] { 
        Localization.ui.comboBoxSortRecentByLast,
        Localization.ui.comboBoxSortRecentByFreq,
        Localization.ui.comboBoxSortRecentByName});

      labelControl5.Text = Localization.ui.labelControl5Text;
      labelControl4.Text = Localization.ui.labelControl4Text;
      labelControl3.Text = Localization.ui.labelControl3Text;

      // This must come after the items are refilled, so the saved index selects the matching
      // caption.
      comboBoxSortRecentBy.SelectedIndex = Settings.SortRecentBy;
      // The spinner's range is 1 to 1000, set in InitializeComponent.
      spinEditRememberLastRecentEntries.Value = Settings.RememberLastRecentEntries;
    }

    private void setDPI()
    {
      // Derives the padding from the base value 6 and the current DPI. The SizeChanged handler
      // reads it when it places the button.
      defaultPadding = DPIUtils.GetDPISize(6, DPI);
    }
    #endregion

    #region public members
    internal void Commit()
    {
      Settings.SortRecentBy = comboBoxSortRecentBy.SelectedIndex;
      // The cast drops any fraction. The spinner allows no decimal values, so the value is already
      // whole.
      Settings.RememberLastRecentEntries = (int)spinEditRememberLastRecentEntries.Value;
    }
    #endregion

    #region private data
    int dpi = -1;
    float dpiFactor = 1;
    /// <summary>
    /// This is the value until setDPI replaces it in the constructor.
    /// </summary>
    int defaultPadding = 6;
    #endregion

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int DPI
    {
      get
      {
        // A value of -1 means no DPI was assigned, so the system DPI is used instead.
        return (dpi == -1) ? Convert.ToInt32(DPIUtils.DPI) : dpi;
      }

      set
      {
        // An unchanged value returns early, so nothing is recomputed or repainted.
        if (dpi == value)
        {
          return;
        }

        dpi = value;
        // The new padding moves the button only on the next SizeChanged.
        setDPI();
        Invalidate();
      }
    }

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

    #region events
    private void onButtonClearHistory_Click(object sender, EventArgs e)
    {
      // The clear request is written to the settings as soon as the button is clicked, not when
      // Commit runs.
      Settings.ClearRecent = true;
    }

    private void on_SizeChanged(object sender, EventArgs e)
    {
      // Keeps the button right-aligned with a margin of twice the padding. For example, 450 - 103
      // - 12 = 335.
      buttonClearHistory.Location = new Point(ClientRectangle.Width - buttonClearHistory.Width - defaultPadding * 2, buttonClearHistory.Top);
    }
    #endregion
    protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucOptionsRecent));
      this.comboBoxSortRecentBy = new ObroVik.AddIns.AdxControls.ComboBox();
      this.labelControl5 = new ObroVik.AddIns.AdxControls.Label();
      this.spinEditRememberLastRecentEntries = new ObroVik.AddIns.AdxControls.Spinner();
      this.labelControl4 = new ObroVik.AddIns.AdxControls.Label();
      this.labelControl3 = new ObroVik.AddIns.AdxControls.Label();
      this.buttonClearHistory = new ObroVik.AddIns.AdxControls.Button();
      this.SuspendLayout();
      // 
      // comboBoxSortRecentBy
      // 
      this.comboBoxSortRecentBy.AllowOnlyNumbers = false;
      this.comboBoxSortRecentBy.AllowPopupWhenTextChanged = true;
      this.comboBoxSortRecentBy.AutoResetErrorMode = true;
      this.comboBoxSortRecentBy.DescriptionWidthPercent = 65;
      this.comboBoxSortRecentBy.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Error;
      this.comboBoxSortRecentBy.IsDropDown = true;
      this.comboBoxSortRecentBy.IsSymbolsTyping = false;
      this.comboBoxSortRecentBy.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboBoxSortRecentBy.Items")));
      this.comboBoxSortRecentBy.Location = new System.Drawing.Point(159, 20);
      this.comboBoxSortRecentBy.MaxLength = 32767;
      this.comboBoxSortRecentBy.MaxPopupItemsCount = 10;
      this.comboBoxSortRecentBy.Name = "comboBoxSortRecentBy";
      this.comboBoxSortRecentBy.PasswordChar = '\0';
      this.comboBoxSortRecentBy.Placeholder = null;
      this.comboBoxSortRecentBy.SelectedIndex = 0;
      this.comboBoxSortRecentBy.ShowDescription = false;
      this.comboBoxSortRecentBy.ShowDropButton = true;
      this.comboBoxSortRecentBy.Size = new System.Drawing.Size(140, 22);
      this.comboBoxSortRecentBy.TabIndex = 1;
      this.comboBoxSortRecentBy.Text = "Last used";
      this.comboBoxSortRecentBy.UseDefaultStyle = true;
      this.comboBoxSortRecentBy.Value = "Last used";
      // 
      // labelControl5
      // 
      this.labelControl5.AutoSize = true;
      this.labelControl5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelControl5.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.labelControl5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
      this.labelControl5.LabelType = ObroVik.AddIns.AdxControls.LabelType.Accent;
      this.labelControl5.Location = new System.Drawing.Point(225, 59);
      this.labelControl5.Name = "labelControl5";
      this.labelControl5.Size = new System.Drawing.Size(97, 15);
      this.labelControl5.TabIndex = 4;
      this.labelControl5.Text = "inserted templates";
      // 
      // spinEditRememberLastRecentEntries
      // 
      this.spinEditRememberLastRecentEntries.AllowDecimalValues = false;
      this.spinEditRememberLastRecentEntries.DecimalPlaces = 0;
      this.spinEditRememberLastRecentEntries.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.spinEditRememberLastRecentEntries.Location = new System.Drawing.Point(159, 56);
      this.spinEditRememberLastRecentEntries.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
      this.spinEditRememberLastRecentEntries.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.spinEditRememberLastRecentEntries.Name = "spinEditRememberLastRecentEntries";
      this.spinEditRememberLastRecentEntries.SelectAllOnFocus = false;
      this.spinEditRememberLastRecentEntries.Size = new System.Drawing.Size(60, 24);
      this.spinEditRememberLastRecentEntries.TabIndex = 3;
      this.spinEditRememberLastRecentEntries.Text = "1";
      this.spinEditRememberLastRecentEntries.ThousandsSeparator = false;
      this.spinEditRememberLastRecentEntries.UseDefaultStyle = true;
      this.spinEditRememberLastRecentEntries.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // labelControl4
      // 
      this.labelControl4.AutoSize = true;
      this.labelControl4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelControl4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.labelControl4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
      this.labelControl4.LabelType = ObroVik.AddIns.AdxControls.LabelType.Accent;
      this.labelControl4.Location = new System.Drawing.Point(16, 59);
      this.labelControl4.Name = "labelControl4";
      this.labelControl4.Size = new System.Drawing.Size(102, 15);
      this.labelControl4.TabIndex = 2;
      this.labelControl4.Text = "Remember the last ";
      // 
      // labelControl3
      // 
      this.labelControl3.AutoSize = true;
      this.labelControl3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelControl3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.labelControl3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
      this.labelControl3.LabelType = ObroVik.AddIns.AdxControls.LabelType.Accent;
      this.labelControl3.Location = new System.Drawing.Point(16, 23);
      this.labelControl3.Name = "labelControl3";
      this.labelControl3.Size = new System.Drawing.Size(131, 15);
      this.labelControl3.TabIndex = 0;
      this.labelControl3.Text = "Sort recent templates by ";
      // 
      // buttonClearHistory
      // 
      this.buttonClearHistory.Badge = -1;
      this.buttonClearHistory.BadgeImage = null;
      this.buttonClearHistory.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.buttonClearHistory.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
      this.buttonClearHistory.DisabledBadgeImage = null;
      this.buttonClearHistory.DisabledImage = null;
      this.buttonClearHistory.DisabledImageSprite = null;
      this.buttonClearHistory.DisableTableStyle = false;
      this.buttonClearHistory.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.buttonClearHistory.Image = null;
      this.buttonClearHistory.ImageSprite = null;
      this.buttonClearHistory.Location = new System.Drawing.Point(335, 56);
      this.buttonClearHistory.MinimumSize = new System.Drawing.Size(24, 24);
      this.buttonClearHistory.Name = "btnClearHistory";
      this.buttonClearHistory.Size = new System.Drawing.Size(103, 24);
      this.buttonClearHistory.TabIndex = 5;
      this.buttonClearHistory.Text = "Clear the list";
      this.buttonClearHistory.WithArrow = false;
      this.buttonClearHistory.Click += new System.EventHandler(this.onButtonClearHistory_Click);
      // 
      // ucOptionsRecent
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this.buttonClearHistory);
      this.Controls.Add(this.comboBoxSortRecentBy);
      this.Controls.Add(this.labelControl5);
      this.Controls.Add(this.spinEditRememberLastRecentEntries);
      this.Controls.Add(this.labelControl4);
      this.Controls.Add(this.labelControl3);
      this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Name = "ucOptionsRecent";
      this.Size = new System.Drawing.Size(450, 150);
      this.SizeChanged += new System.EventHandler(this.on_SizeChanged);
      this.ResumeLayout(false);
      this.PerformLayout();

		}
    #endregion

    #region controls
    private ObroVik.AddIns.AdxControls.Label labelControl5;
    private ObroVik.AddIns.AdxControls.Label labelControl4;
    private ObroVik.AddIns.AdxControls.Label labelControl3;
    /// <summary>
    /// These two controls are internal, unlike the labels and the button, so other code in the
    /// assembly can reach them.
    /// </summary>
    internal ObroVik.AddIns.AdxControls.ComboBox comboBoxSortRecentBy;
    internal ObroVik.AddIns.AdxControls.Spinner spinEditRememberLastRecentEntries;
    private ObroVik.AddIns.AdxControls.Button buttonClearHistory;
    #endregion
  }
}
