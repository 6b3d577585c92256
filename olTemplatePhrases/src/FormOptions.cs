/*
 * Builds and runs the add-in's options dialog, where a tab strip picks which one of five option
 * panels, all stacked in panelDock, is visible. The constructor lays out the designer controls,
 * restyles the tabs, creates the panels, localizes the texts, scales for DPI and then wires the
 * Load, OK and Closed handlers. Closing is refused until the templates path in the Other panel
 * names an existing file that is not in Settings.SharingList. OK and Cancel only set the
 * saveSettings flag, which on_FormClosed reads afterwards to commit the panels, refresh logging
 * and the pane, and switch the templates database, raising the reload callback when it changes.
 */
using ObroVik.AddIns.Common;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.CustomControls;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Common.OL;

using ObroVik.AddIns.olTemplatePhrases;
using ObroVik.AddIns.olTemplatePhrases.Localization;

namespace olTemplatePhrases
{
    /// <summary>
    /// ComVisible(false) keeps this form out of the types the assembly exposes to COM.
    /// </summary>
    [ComVisible( false )]
    public class FormOptions : AdvancedForm
    {
        /// <summary>
        /// Same shape as EventHandler; the constructor takes one so its caller learns when the
        /// templates database path has been switched.
        /// </summary>
        public delegate void onTemplatesReload( object obj, EventArgs args );
        private ucOptionsPane OptionsPane;
        private ucOptionsConfirmations OptionsConfirmations;
        private ucOptionsSearch OptionsSearch;
        private ucOptionsRecent OptionsRecent;
        private ucOptionsOther OptionsOther;

        /// <summary>
        /// Stays null when the constructor is given null, since adding null to a null delegate
        /// yields null; the null check in on_FormClosed covers that case.
        /// </summary>
        private onTemplatesReload onReload;
        /// <summary>
        /// False until onOkClick sets it; on_CancelClick clears it again, and on_FormClosed reads
        /// it once the form has closed.
        /// </summary>
        private bool saveSettings;

        private System.ComponentModel.IContainer components = null;
        private ObroVik.AddIns.Templates.OptionsTemplate rootTemplate;
        private ObroVik.AddIns.AdxControls.TabControl tabControl;
        private ObroVik.AddIns.AdxControls.SimplePanel panelTop;
        private ObroVik.AddIns.AdxControls.SimplePanel panelDock;
        private ObroVik.AddIns.AdxControls.TabPage customTab1;
        private ObroVik.AddIns.AdxControls.TabPage customTab2;
        private ObroVik.AddIns.AdxControls.TabPage customTab3;
        private ObroVik.AddIns.AdxControls.TabPage customTab4;
        private ObroVik.AddIns.AdxControls.TabPage customTab5;

        public FormOptions( onTemplatesReload templatesPathChanged )
        {
            // The handler is attached before any controls exist; it is only invoked from
            // on_FormClosed.
            this.onReload += templatesPathChanged;

            InitializeComponent();

            // Overrides the icon that InitializeComponent loaded from the form's resources.
            this.Icon = AddinImages.template_phrases;

            this.rootTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();

            // initTabs must precede initializeEvents, because onFormLoad and the other handlers
            // dereference the option panels it creates.
            this.initTabs();
            this.applyLanguage();
            // DPI relocation runs after the tabs and localized texts are in place, so it works on
            // the final controls.
            DPIUtils.RelocateDPIManually( this, true );
            this.initializeEvents();

            // Initial focus goes to the OK button; onFormLoad later also makes it the
            // AcceptButton.
            this.ActiveControl = this.rootTemplate.ButtonOK;
        }

        protected override void OnDPIChanged( int dpi, float dpiFactor )
        {
            // The base call comes first, and base.DPI and base.DPIFactor are read after it when
            // this form is reset.
            base.OnDPIChanged( dpi, dpiFactor );
            try
            {
                // Layout is suspended across the DPI reset, and the finally block makes sure it
                // resumes even if ResetDPI throws.
                this.SuspendLayout();

                this.ResetDPI( base.DPI, base.DPIFactor, true );

                this.setDPI();
            }
            finally
            {
                this.ResumeLayout();
            }
        }
        private void setDPI()
        {
        }


        private void initTabs()
        {
            // Replaces the Tree type set in InitializeComponent.
            this.tabControl.TabType = ObroVik.AddIns.AdxControls.TabType.MDI;

            // The strip and the normal and hover headers share the grey 240,240,240, while the
            // pressed header is white, the same as panelDock's background beneath the strip.
            this.tabControl.Style.Normal.BackColor = Color.FromArgb( 240, 240, 240 );

            // A header height of 30 matches the 30-pixel height and minimum height the designer
            // gives tabControl.
            this.tabControl.HeaderStyle.DefaultHeight = 30;
            this.tabControl.HeaderStyle.TextPaddings = StyleSet.Instance.TabHeader.TextPaddings;
            this.tabControl.HeaderStyle.Normal.Font = adxSkinOL.DefaultFont;
            this.tabControl.HeaderStyle.Normal.BackColor = Color.FromArgb( 240, 240, 240 );
            this.tabControl.HeaderStyle.Normal.ForeColor = Color.FromArgb( 38, 38, 38 );
            this.tabControl.HeaderStyle.Normal.FocusColor = Color.Black;
            this.tabControl.HeaderStyle.Hover.Font = adxSkinOL.DefaultFont;
            this.tabControl.HeaderStyle.Hover.BackColor = Color.FromArgb( 240, 240, 240 );
            this.tabControl.HeaderStyle.Hover.ForeColor = Color.FromArgb( 38, 38, 38 );
            this.tabControl.HeaderStyle.Hover.FocusColor = Color.Black;
            this.tabControl.HeaderStyle.Pressed.Font = adxSkinOL.DefaultBoldFont;
            this.tabControl.HeaderStyle.Pressed.BackColor = Color.FromArgb( 255, 255, 255 );
            this.tabControl.HeaderStyle.Pressed.ForeColor = Color.FromArgb( 38, 38, 38 );
            this.tabControl.HeaderStyle.Pressed.FocusColor = Color.Black;

            // The panels are not children of the tab pages. They all sit in panelDock, and
            // onTabControl_TabChanged toggles their visibility.
            this.OptionsPane = new ucOptionsPane();
            this.OptionsPane.Parent = panelDock;
            this.OptionsPane.Dock = DockStyle.Fill;
            // Every panel starts hidden; onFormLoad and onTabControl_TabChanged decide which one
            // shows.
            this.OptionsPane.Visible = false;

            this.OptionsConfirmations = new ucOptionsConfirmations();
            this.OptionsConfirmations.Parent = panelDock;
            this.OptionsConfirmations.Dock = DockStyle.Fill;
            this.OptionsConfirmations.Visible = false;

            this.OptionsSearch = new ucOptionsSearch();
            this.OptionsSearch.Parent = panelDock;
            this.OptionsSearch.Dock = DockStyle.Fill;
            this.OptionsSearch.Visible = false;

            this.OptionsRecent = new ucOptionsRecent();
            this.OptionsRecent.Parent = panelDock;
            this.OptionsRecent.Dock = DockStyle.Fill;
            this.OptionsRecent.Visible = false;

            this.OptionsOther = new ucOptionsOther();
            this.OptionsOther.Parent = panelDock;
            this.OptionsOther.Dock = DockStyle.Fill;
            this.OptionsOther.Visible = false;
        }
        private void applyLanguage()
        {
            // TabPages indices 0..4 follow the order the pages are added in InitializeComponent.
            this.tabControl.TabPages[ 0 ].Text = ui.tabPagePaneText;
            // Replaces the "OK" text set in InitializeComponent with the localized one.
            this.rootTemplate.TextOkButton = ui.textOkButton;
            this.tabControl.TabPages[ 1 ].Text = ui.tabPageConfirmationsText;
            this.tabControl.TabPages[ 2 ].Text = ui.tabPageSearchText;
            this.tabControl.TabPages[ 3 ].Text = ui.tabRecentText;
            this.tabControl.TabPages[ 4 ].Text = ui.tabOtherText;
            // onFormLoad assigns Text again, so this localized title holds only until the form
            // loads.
            this.Text = ui.formOptionsText;
        }

        private void onFormLoad( object sender, EventArgs e )
        {
            // For example, a ProductNameShort of "X" gives the title "X Options".
            this.Text = strings.ProductNameShort + " Options";
            // With these set, pressing Enter or Esc on the form triggers the template's OK or
            // Cancel button.
            this.AcceptButton = this.rootTemplate.buttonOK;
            this.CancelButton = this.rootTemplate.buttonCancel;

            // The Pane panel is shown as the initial page before the saved tab index is applied.
            this.OptionsPane.Visible = true;
            this.OptionsConfirmations.Visible = false;
            this.OptionsSearch.Visible = false;
            this.OptionsRecent.Visible = false;
            
            // Restores the tab that onOkClick stored the last time the dialog was confirmed with
            // OK.
            this.tabControl.ActiveTabIndex = Settings.OptionsPageIndex;
        }
        /// <summary>
        /// Runs after the form has closed. Settings are written only when OK set saveSettings;
        /// Cancel or the title-bar close button leave it false.
        /// </summary>
        private void on_FormClosed( object sender, FormClosedEventArgs e )
        {
            if( saveSettings )
            {
                // The panels are committed only on this path; after a Cancel the flag is false and
                // none of them writes anything.
                this.OptionsPane.Commit();
                this.OptionsSearch.Commit();
                this.OptionsRecent.Commit();
                this.OptionsConfirmations.Commit();
                this.OptionsOther.Commit();

                // Read after the Commit calls, so it sees any log setting they stored.
                AddinManager.Logger.Enabled = Settings.SaveAdxLog;
                // The panes take the committed settings (doSettingsChanged), and the panes of read
                // items are shown or hidden as ShowWhenReading now says.
                AddinManager.Getinstance().TryShowPane( Settings.ShowWhenReading );

                // The templates database is switched only when the chosen path differs from the
                // stored one and the file exists. Otherwise the stored path stays and no reload is
                // raised.
                if( Settings.TemplatesDatabase != this.OptionsOther.TemplatesPath && File.Exists( this.OptionsOther.TemplatesPath ) )
                {
                    // The new path is stored before onReload fires, so handlers reading
                    // Settings.TemplatesDatabase see it. Example: stored path A and an existing
                    // panel path B give TemplatesDatabase = B and one reload; a panel path equal
                    // to A changes nothing and raises no reload.
                    Settings.TemplatesDatabase = this.OptionsOther.TemplatesPath;
                    // Raised with a null sender and empty args. Subscribers get no other data and
                    // must read Settings.TemplatesDatabase themselves.
                    if( this.onReload != null )
                    { this.onReload.Invoke( null, new EventArgs() ); }
                }
            }
        }
        /// <summary>
        /// Runs on every close attempt, Cancel included. Closing is blocked while the path is
        /// missing or listed in Settings.SharingList, and the Other tab (index 4) is brought
        /// forward so the path can be corrected.
        /// </summary>
        private void on_FormClosing( object sender, FormClosingEventArgs e )
        {
            // Setting e.Cancel keeps the form open and FormClosed is not raised for this attempt,
            // so nothing is committed and saveSettings keeps whatever the last OK or Cancel set.
            if( !File.Exists( this.OptionsOther.TemplatesPath ) )
            {
                Messages.ShowWarning( AddinImages.template_phrases, messages.msgPathNotExist, strings.ProductNameShort );
                // Index 4 is the Other tab, whose panel holds TemplatesPath.
                this.tabControl.ActiveTabIndex = 4;
                e.Cancel = true;
                return;
            }
            else if( Settings.SharingList.Contains( this.OptionsOther.TemplatesPath ) )
            {
                // Reached only when the file exists; a path already present in SharingList is
                // refused with its own message.
                Messages.ShowWarning( AddinImages.template_phrases, messages.msgDatabaseInUse, strings.ProductNameShort );
                this.tabControl.ActiveTabIndex = 4;
                e.Cancel = true;
                return;
            }
        }
        private void on_CancelClick( object sender, EventArgs e )
        {
            // With the flag false, on_FormClosed skips every Commit, the logger and pane refresh,
            // and the database switch.
            this.saveSettings = false;
            this.OptionsOther.RestorePath();
        }
        /// <summary>
        /// saveSettings is read later in on_FormClosed. Storing the active tab index lets the next
        /// opening start on the same page.
        /// </summary>
        private void onOkClick( object sender, EventArgs e )
        {
            saveSettings = true;
            Settings.OptionsPageIndex = this.tabControl.ActiveTabIndex;
        }

        /// <summary>
        /// Indices map to Pane, Confirmations, Search, Recent and Other, matching the order in
        /// applyLanguage. All five panels fill panelDock, so exactly one must be visible. An index
        /// outside 0..4 leaves visibility unchanged.
        /// </summary>
        private void onTabControl_TabChanged( object sender, EventArgs e )
        {
            switch( this.tabControl.ActiveTabIndex )
            {
                case 0:
                    this.OptionsPane.Visible = true;
                    this.OptionsConfirmations.Visible = false;
                    this.OptionsSearch.Visible = false;
                    this.OptionsRecent.Visible = false;
                    this.OptionsOther.Visible = false;
                    break;
                case 1:
                    this.OptionsPane.Visible = false;
                    this.OptionsConfirmations.Visible = true;
                    this.OptionsSearch.Visible = false;
                    this.OptionsRecent.Visible = false;
                    this.OptionsOther.Visible = false;
                    break;
                case 2:
                    this.OptionsPane.Visible = false;
                    this.OptionsConfirmations.Visible = false;
                    this.OptionsSearch.Visible = true;
                    this.OptionsRecent.Visible = false;
                    this.OptionsOther.Visible = false;
                    break;
                case 3:
                    this.OptionsPane.Visible = false;
                    this.OptionsConfirmations.Visible = false;
                    this.OptionsSearch.Visible = false;
                    this.OptionsRecent.Visible = true;
                    this.OptionsOther.Visible = false;
                    break;
                case 4:
                    this.OptionsPane.Visible = false;
                    this.OptionsConfirmations.Visible = false;
                    this.OptionsSearch.Visible = false;
                    this.OptionsRecent.Visible = false;
                    this.OptionsOther.Visible = true;
                    break;
            }
        }
        private void on_HelpClick( object sender, EventArgs e )
        {
            System.Diagnostics.Process.Start( strings.ProductOptionsHelpLink );
        }

        private void initializeEvents()
        {
            // Only the OK click is wired here; Cancel and Help are subscribed in
            // InitializeComponent.
            this.rootTemplate.AdxOkClick += new OptionsTemplate.ClickEventHandler( this.onOkClick );
            this.Load += new EventHandler( this.onFormLoad );
            this.FormClosed += new FormClosedEventHandler( on_FormClosed );
        }

        /// <summary>
        /// Disposes designer components; the option panels are released through panelDock's control
        /// collection.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( this.components != null ) )
            { this.components.Dispose(); }

            base.Dispose( disposing );
        }
        /// <summary>
        /// Designer layout at 96 DPI with AutoScaleMode.Dpi. InnerPanel receives panelDock,
        /// tabControl and panelTop in that order, and docking lays out the last-added control
        /// first, so panelTop takes y 0 to 30, tabControl y 30 to 60, and panelDock fills the rest:
        /// 60 + 143 = 203, the InnerPanel height. The 58-pixel bottom panel brings the client area
        /// to 203 + 58 = 261. The five tab pages have zero height, so only their headers show; the
        /// option panels come later from initTabs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( FormOptions ) );
            this.rootTemplate = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.panelDock = new ObroVik.AddIns.AdxControls.SimplePanel();
            this.tabControl = new ObroVik.AddIns.AdxControls.TabControl();
            this.customTab1 = new ObroVik.AddIns.AdxControls.TabPage();
            this.customTab2 = new ObroVik.AddIns.AdxControls.TabPage();
            this.customTab3 = new ObroVik.AddIns.AdxControls.TabPage();
            this.customTab4 = new ObroVik.AddIns.AdxControls.TabPage();
            this.customTab5 = new ObroVik.AddIns.AdxControls.TabPage();
            this.panelTop = new ObroVik.AddIns.AdxControls.SimplePanel();
            this.rootTemplate.InnerPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // rootTemplate
            // 
            this.rootTemplate.BackColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 241 ) ) ) ), ( ( int )( ( ( byte )( 241 ) ) ) ), ( ( int )( ( ( byte )( 241 ) ) ) ) );
            // 
            // rootTemplate.BottomPanel
            // 
            this.rootTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.rootTemplate.BottomPanel.Location = new System.Drawing.Point( 0, 203 );
            this.rootTemplate.BottomPanel.Name = "BPanel";
            this.rootTemplate.BottomPanel.Size = new System.Drawing.Size( 474, 58 );
            this.rootTemplate.BottomPanel.TabIndex = 6;
            this.rootTemplate.BottomPanel.TabStop = true;
            this.rootTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rootTemplate.EnableOkButton = true;
            this.rootTemplate.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
            // 
            // rootTemplate.InnerPanel
            // 
            this.rootTemplate.InnerPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rootTemplate.InnerPanel.Controls.Add( this.panelDock );
            this.rootTemplate.InnerPanel.Controls.Add( this.tabControl );
            this.rootTemplate.InnerPanel.Controls.Add( this.panelTop );
            this.rootTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rootTemplate.InnerPanel.Location = new System.Drawing.Point( 0, 0 );
            this.rootTemplate.InnerPanel.Name = "Panel";
            this.rootTemplate.InnerPanel.Padding = new System.Windows.Forms.Padding( 6, 0, 6, 0 );
            this.rootTemplate.InnerPanel.Size = new System.Drawing.Size( 474, 203 );
            this.rootTemplate.InnerPanel.TabIndex = 14;
            this.rootTemplate.Location = new System.Drawing.Point( 0, 0 );
            this.rootTemplate.MinimumSize = new System.Drawing.Size( 150, 150 );
            this.rootTemplate.Name = "rootTemplate";
            this.rootTemplate.ShowAboutButton = false;
            this.rootTemplate.ShowActivateButton = false;
            this.rootTemplate.ShowBarMenu = true;
            this.rootTemplate.ShowCancelButton = true;
            this.rootTemplate.ShowHelpButton = true;
            this.rootTemplate.ShowLogoButton = false;
            this.rootTemplate.ShowNoticeButton = false;
            this.rootTemplate.ShowOptionsButton = false;
            this.rootTemplate.ShowSupportButton = false;
            this.rootTemplate.Size = new System.Drawing.Size( 474, 261 );
            this.rootTemplate.TabIndex = 0;
            this.rootTemplate.TextOkButton = "OK";
            this.rootTemplate.AdxCancelClick += new OptionsTemplate.ClickEventHandler( this.on_CancelClick );
            this.rootTemplate.AdxHelpClick += new OptionsTemplate.ClickEventHandler( this.on_HelpClick );
            // 
            // panelDock
            // 
            this.panelDock.BackColor = System.Drawing.Color.White;
            this.panelDock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDock.Location = new System.Drawing.Point( 6, 60 );
            this.panelDock.Margin = new System.Windows.Forms.Padding( 0 );
            this.panelDock.Name = "panelDock";
            this.panelDock.Size = new System.Drawing.Size( 462, 143 );
            this.panelDock.TabIndex = 3;
            // 
            // tabControl
            // 
            this.tabControl.ActiveTabIndex = 0;
            this.tabControl.Controls.Add( this.customTab1 );
            this.tabControl.Controls.Add( this.customTab2 );
            this.tabControl.Controls.Add( this.customTab3 );
            this.tabControl.Controls.Add( this.customTab4 );
            this.tabControl.Controls.Add( this.customTab5 );
            this.tabControl.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
            this.tabControl.Location = new System.Drawing.Point( 6, 30 );
            this.tabControl.MinimumSize = new System.Drawing.Size( 0, 30 );
            this.tabControl.Name = "tabControl";
            this.tabControl.ShowHeader = true;
            this.tabControl.Size = new System.Drawing.Size( 462, 30 );
            this.tabControl.TabIndex = 1;
            this.tabControl.TabPages.Add( this.customTab1 );
            this.tabControl.TabPages.Add( this.customTab2 );
            this.tabControl.TabPages.Add( this.customTab3 );
            this.tabControl.TabPages.Add( this.customTab4 );
            this.tabControl.TabPages.Add( this.customTab5 );
            this.tabControl.TabType = ObroVik.AddIns.AdxControls.TabType.Tree;
            this.tabControl.TabChanged += new System.EventHandler( this.onTabControl_TabChanged );
            // 
            // customTab1
            // 
            this.customTab1.Location = new System.Drawing.Point( 0, 36 );
            this.customTab1.Name = "customTab1";
            this.customTab1.PanelType = ObroVik.AddIns.AdxControls.PanelType.Default;
            this.customTab1.Size = new System.Drawing.Size( 462, 0 );
            this.customTab1.TabIndex = 0;
            // 
            // customTab2
            // 
            this.customTab2.Location = new System.Drawing.Point( 0, 36 );
            this.customTab2.Name = "customTab2";
            this.customTab2.PanelType = ObroVik.AddIns.AdxControls.PanelType.Default;
            this.customTab2.Size = new System.Drawing.Size( 462, 0 );
            this.customTab2.TabIndex = 0;
            // 
            // customTab3
            // 
            this.customTab3.Location = new System.Drawing.Point( 0, 36 );
            this.customTab3.Name = "customTab3";
            this.customTab3.PanelType = ObroVik.AddIns.AdxControls.PanelType.Default;
            this.customTab3.Size = new System.Drawing.Size( 462, 0 );
            this.customTab3.TabIndex = 0;
            // 
            // customTab4
            // 
            this.customTab4.Location = new System.Drawing.Point( 0, 36 );
            this.customTab4.Name = "customTab4";
            this.customTab4.PanelType = ObroVik.AddIns.AdxControls.PanelType.Default;
            this.customTab4.Size = new System.Drawing.Size( 462, 0 );
            this.customTab4.TabIndex = 0;
            // 
            // customTab5
            // 
            this.customTab5.Location = new System.Drawing.Point( 0, 36 );
            this.customTab5.Name = "customTab5";
            this.customTab5.PanelType = ObroVik.AddIns.AdxControls.PanelType.Default;
            this.customTab5.Size = new System.Drawing.Size( 462, 0 );
            this.customTab5.TabIndex = 0;
            // 
            // panelTop
            // 
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point( 6, 0 );
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size( 462, 30 );
            this.panelTop.TabIndex = 2;
            // 
            // FormOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size( 474, 261 );
            this.Controls.Add( this.rootTemplate );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Template Phrases Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.on_FormClosing );
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.on_FormClosed );
            this.rootTemplate.InnerPanel.ResumeLayout( false );
            this.tabControl.ResumeLayout( false );
            this.ResumeLayout( false );

        }
    }
}
