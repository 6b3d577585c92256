/*
 * Hosts the add-in's main control inside an Outlook inspector region and inserts a default
 * template when a mail opens. The ADXBeforeFormShow handler hides the region when there is no
 * inspector and the item is not in read mode. Otherwise it builds ucMainFormNew once and applies
 * the activation and trial limits to it. After the form shows, it posts itself a message. Handling
 * that message picks a template from the add-in manager's MailStatus, pastes it, and resets the
 * status. DPI changes rebuild the icon, and the toolbar handlers open About, Help, Support,
 * Options and the home page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.OL;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.MSO;
using ObroVik.NativeMethods;

namespace olTemplatePhrases
{
    [ComVisible(false)]
    public partial class FormOutlookInspectorRegion : ADXOlForm
    {
        /// <summary>
        /// Used as the WParam of the message posted after the form shows, so the template insertion
        /// runs when the message comes back through ADXPostMessageReceived rather than inside the
        /// show handler.
        /// </summary>
        private const int FIRST_SHOWN_FORM_WINDOWS_MESSAGE = Consts.WM_INSERT_DEFAULT_TEMPLATES;
        /// <summary>
        /// The value written to userControl.IsReadFile whenever the restricted state applies; the
        /// About handler writes 0 once activation succeeds.
        /// </summary>
        private const int MASTERPLUS_LIMITATION_PRESET = 16;

        /// <summary>
        /// Created lazily on the first ADXBeforeFormShow and reused on later shows; most handlers
        /// check it for null because it stays null until then.
        /// </summary>
        internal ucMainFormNew userControl;
        private System.ComponentModel.IContainer components;
        private ObroVik.AddIns.AdxControls.Panel panelMain;

        public FormOutlookInspectorRegion()
        {
            InitializeComponent();
            setDPI();
            this.Text = ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductNameShort;
            DPIUtils.RelocateDPIManually(this, true);
        }

        /// <summary>
        /// Hides the user control while the DPI change is applied; OnADXDPIChanged shows it again
        /// in its finally block, so it reappears even if rescaling throws.
        /// </summary>
        protected override void OnADXBeforeDPIChanged()
        {
            base.OnADXBeforeDPIChanged();
            if (userControl != null)
                userControl.Visible = false;

        }
        /// <summary>
        /// Layout is suspended while ResetDPI and setDPI run, so the form relays out once in
        /// ResumeLayout instead of after each change.
        /// </summary>
        protected override void OnADXDPIChanged(int dpi, float dpiFactor)
        {
            base.OnADXDPIChanged(dpi, dpiFactor);
            try
            {
                this.SuspendLayout();
                this.ResetDPI(DPI, DPIFactor, true);
                setDPI();
            }
            finally
            {
                this.ResumeLayout();
                if (userControl != null)
                    userControl.Visible = true;
            }
        }
        /// <summary>
        /// Rebuilds the window icon at 16 pixels scaled by the current DPI through GetDPISize, both
        /// in the constructor and after every DPI change.
        /// </summary>
        private void setDPI()
        {
            this.Icon = new Icon(ObroVik.AddIns.olTemplatePhrases.AddinImages.template_phrases, new Size(DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI)));
        }
        protected override Type GetContainerControlType()
        {
            return typeof(CustomRegionPainter);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (userControl != null)
                {
                    userControl.Dispose();
                    userControl = null;
                }
            }
            base.Dispose(disposing);
        }
        private void on_Load(object sender, EventArgs e)
        {
            AddinManager.Logger.AddMessage("FormOutlookInspectorRegion_Load");
        }

        /// <summary>
        /// Runs before each show, and the first successful run creates the user control.
        /// </summary>
        private void on_ADXBeforeFormShow()
        {
            AddinManager.Logger.AddMessage("ADXBeforeFormShow");
            try
            {
                // With no inline response, no inspector object and an item not in read mode, the
                // region is hidden and nothing is built.
                bool InlineResponse = AddinManager.Getinstance().IsInlineResponse;
                // !!В ExposeExplorer == true - еще старый InspectorObj = null - вкладка загружается и не получалось получить item
                // за время ожидания
                if (!InlineResponse && this.InspectorObj == null && !this.Item.InspectorMode.HasFlag(ADXOlInspectorMode.ADXOlInspectorModeRead))
                {
                    this.Hide();
                    return;
                }

                // Window painting is frozen while the control is created and docked; the finally
                // block passes IntPtr.Zero to lift the lock whether or not creation throws.
                WinAPI.LockWindowUpdate(this.Handle);

                try
                {
                    // без этой формы св-ва этой формы не правятся и userControl не добавляется в форму !?
                    this.Show();

                    if (userControl == null)
                    {
                        AddinManager.Logger.AddMessage("ADXBeforeFormShow init userControl");
                        // The first argument is true only when there is neither an inspector nor
                        // an inline response.
                        userControl = new ucMainFormNew((this.InspectorObj == null && !InlineResponse), this.InspectorObj as Microsoft.Office.Interop.Outlook._Inspector);
                        userControl.Dock = DockStyle.Fill;
                        panelMain.Controls.Add(userControl);
                        // Must follow the creation above, because FirstFormShownDoWork
                        // dereferences userControl without a null check in its restricted
                        // branches.
                        CheckShowInfo();
                        AddinManager.Logger.AddMessage("ADXBeforeFormShow init userControl ok");
                    }
                }
                catch (Exception ex)
                {
                    AddinManager.Logger.AddException("ADXBeforeFormShow", ex);
                }
                finally
                {
                    WinAPI.LockWindowUpdate(IntPtr.Zero);
                }

                AddinManager.Logger.AddMessage("ADXBeforeFormShow ok");
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("FormOutlookInspectorRegion_ADXBeforeFormShow", ex);
            }
        }

        public void DoNewTemplate()
        {
            if (userControl != null)
                userControl.DoNewTemplate();
        }

        /// <summary>
        /// Chooses a template by the add-in manager's MailStatus: msUnknown maps to "New mail" only
        /// for an unsent mail item whose EntryID and ConversationIndex are both empty, and msReply,
        /// msReplyAll and msForward map to their named templates. Result is true when a template
        /// was pasted or the item is already sent.
        /// </summary>
        public bool insertDefaultTemplates()
        {
            bool Result = false;
            TemplateItem template = null;
            AddinManager.Logger.AddMessage("insertDefaultTemplates start");
            switch (AddinManager.Getinstance().MailStatus)
            {
                case (ADXMailStatus.msUnknown):
                    // В методе нет проверки на ADXOlInspectorMode.ADXOlInspectorModeRead
                    var inspObj = this.InspectorObj as Microsoft.Office.Interop.Outlook._Inspector;
                    if (inspObj != null)
                    {
                        var item = inspObj.CurrentItem;
                        // was error - не для всех типов item есть св-во Sent !
                        // обычно CurrentItem == null, когда редактируем inspObj.CurrentItem.Sent == true - хотя вроде так же
                        // и для нового письма, но тогда EntryID еще не назначен
                        // The object has been deleted.
                        if (item != null)
                            try
                            {
                                // Only mail items are examined, since other item types may not
                                // have a Sent property; any other item leaves template null.
                                if (item is Microsoft.Office.Interop.Outlook._MailItem)
                                {
                                    if (((Microsoft.Office.Interop.Outlook._MailItem)item).Sent)
                                    {
                                        AddinManager.Logger.AddMessage("insertDefaultTemplates Item != MailItem ==>> return");
                                        // Returns early for a sent mail; the finally block below
                                        // still releases the COM item before the method exits.
                                        return true;
                                    }
                                    else
                                        if (String.IsNullOrEmpty(((Microsoft.Office.Interop.Outlook._MailItem)item).EntryID) && String.IsNullOrEmpty(((Microsoft.Office.Interop.Outlook._MailItem)item).ConversationIndex))
                                        {
                                            if (userControl != null)
                                                template = userControl.FindTemplate("New mail");
                                        }
                                }
                            }
                            finally
                            {
                                // Releases the runtime callable wrapper for CurrentItem even when
                                // a property read throws.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(item); //война с Zone
                            }
                    }
                    break;
                case (ADXMailStatus.msReply):
                    AddinManager.Logger.AddMessage("insertDefaultTemplates msReply");
                    if (userControl != null)
                        template = userControl.FindTemplate("Reply");
                    break;
                case (ADXMailStatus.msReplyAll):
                    if (userControl != null)
                        template = userControl.FindTemplate("Reply to all");
                    break;
                case (ADXMailStatus.msForward):
                    if (userControl != null)
                        template = userControl.FindTemplate("Forward");
                    break;
            }

            // A non-null template implies userControl was non-null when FindTemplate ran, so
            // userControl.RichEditDoPaste is reachable below.
            if (template != null)
            {
                AddinManager.Logger.AddMessage("insertDefaultTemplates Default Template: " + template.Name);
                var insp = this.InspectorObj as Microsoft.Office.Interop.Outlook._Inspector;
                // Inline responses have no inspector object, so they paste through DoPasteInline;
                // otherwise a paste needs an inspector, and with neither Result stays false.
                if(AddinManager.Getinstance().IsInlineResponse && insp == null) {
                   AddinManager.Getinstance().DoPasteInline(template, userControl.RichEditDoPaste);
                   Result = true;
                } else
                    if (insp != null)
                    {
                        var handle = ADXAddinModule.CurrentInstance.GetOutlookWindowHandle(insp);
                        AddinManager.Getinstance().DoPaste(template, userControl.RichEditDoPaste, insp);
                        Result = true;
                    }
            }
            // Resetting the status to msUnknown means the next show classifies its mail afresh
            // instead of reusing a reply or forward status.
            AddinManager.Getinstance().MailStatus = ADXMailStatus.msUnknown;
            return Result;

        }

        private void on_ADXAfterFormShow()
        {
            this.ADXPostMessage((IntPtr)FIRST_SHOWN_FORM_WINDOWS_MESSAGE, IntPtr.Zero);
        }

        private void on_ADXPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e)
        {
            // Other posted messages are ignored; only the marker posted by on_ADXAfterFormShow
            // triggers insertion and the splitter reset.
            if (e.WParam == (IntPtr)FIRST_SHOWN_FORM_WINDOWS_MESSAGE)
            {
                insertDefaultTemplates();
                if (userControl != null)
                    userControl.SetSplitterPosition();
            }
        }

        /// <summary>
        /// Refuses to shrink the region below 290 divided by AutoScaleFactor.Width. At a factor of
        /// 1.0, a move from width 300 to 250 is cancelled. A move from 200 to 250 is allowed
        /// because the width grows, and any move to 290 or more is allowed.
        /// </summary>
        private void on_ADXSplitterMove(object sender, ADXOlForm.ADXSplitterMoveEventArgs e)
        {
            // original size was 290. Despensation
            if (e.NewRegionSize.Width < 290f / this.AutoScaleFactor.Width)
            {
                if (this.Width - e.NewRegionSize.Width > 0)
                    e.Cancel = true;
            }
        }

        private void CheckShowInfo()
        {
            FirstFormShownDoWork();
        }

        /// <summary>
        /// With a working, activated version, the activate button is hidden. With a working version
        /// that is not activated, the trial days are shown, and when they are 0 or below the paste
        /// button and the new template and folder items are disabled. When WorkingVersion is false,
        /// those same limits apply at once.
        /// </summary>
        public void FirstFormShownDoWork()
        {
            using (AdxThreadInfo threadInfo = new AdxThreadInfo(olTemplatePhrases.Consts.GetThreadInfoProperties()))
            {
                if (threadInfo.WorkingVersion)
                {
                    if (threadInfo.ActivatedVersion)
                    {
                        if (userControl != null)
                        {
                            userControl.ShowActivateButton(false);
                        }
                    }
                    else
                    {
                        userControl.TrialDays = threadInfo.TrialDays;
                        if (!threadInfo.ActivatedVersion && threadInfo.TrialDays <= 0)
                        {
                            userControl.IsReadFile = MASTERPLUS_LIMITATION_PRESET;
                            userControl.buttonPaste.Enabled = false;
                            userControl.contextItemNewTemplate.Enabled = false;
                            userControl.contextItemNewFolder.Enabled = false;
                        }
                    }

                }
                else
                {
                    // ограничения
                    userControl.IsReadFile = MASTERPLUS_LIMITATION_PRESET;
                    userControl.buttonPaste.Enabled = false;
                    userControl.contextItemNewTemplate.Enabled = false;
                    userControl.contextItemNewFolder.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Each click opens and disposes its own AdxThreadInfo, so activation is read fresh rather
        /// than taken from the earlier check.
        /// </summary>
        private void rootTemplate_AdxAboutClick(object sender, EventArgs e)
        {
            // About
            using (AdxThreadInfo threadInfo = new AdxThreadInfo(olTemplatePhrases.Consts.GetThreadInfoProperties()))
            {
                // The About form can change activation, so activation is read again after it
                // closes. Activation resets IsReadFile to 0 and hides the activate button.
                threadInfo.ShowAboutForm(false);
                if (threadInfo.ActivatedVersion)
                {
                    userControl.ShowActivateButton(false);
                    userControl.IsReadFile = 0;
                }
                else
                {
                    // Without activation, only the trial day count is refreshed; any restriction
                    // already set stays in force.
                    userControl.TrialDays = threadInfo.TrialDays;
                }

            }
        }

        private void rootTemplate_AdxHelpClick(object sender, EventArgs e)
        {
            // Help
            System.Diagnostics.Process.Start(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductHelpLink);
        }

        private void rootTemplate_AdxSupportClick(object sender, EventArgs e)
        {
            // Support
            using (AdxThreadInfo threadInfo = new AdxThreadInfo(olTemplatePhrases.Consts.GetThreadInfoProperties()))
            {
                threadInfo.OpenSupportEmail();
            }

        }

        /// <summary>
        /// FormOptions gets userControl.onTemplatesReload as a callback, so this handler expects
        /// userControl to exist; the dialog is modal and is disposed once it closes.
        /// </summary>
        private void rootTemplate_AdxOptionsClick(object sender, EventArgs e)
        {
            // Options
            FormOptions formOptions = new FormOptions(userControl.onTemplatesReload);
            // there is a focus error - see thread https://www.add-in-express.com/forum/read.php?FID=5&TID=13057
            formOptions.ShowInTaskbar = true;
            formOptions.ShowDialogEx(null);
            if (formOptions != null)
            {
                formOptions.Dispose();
                formOptions = null;
            }
        }

        private void rootTemplate_AdxActivateClick(object sender, EventArgs e)
        {
            // Activation goes through the About flow, which rereads the activation state and
            // updates the control afterwards.
            rootTemplate_AdxAboutClick(this, EventArgs.Empty);
        }

        private void rootTemplate_AdxLogoClick(object sender, EventArgs e)
        {
            // Logo
            System.Diagnostics.Process.Start(ObroVik.AddIns.olTemplatePhrases.Localization.strings.ProductHomePage);
        }
    }
}
