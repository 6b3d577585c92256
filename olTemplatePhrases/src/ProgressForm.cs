/*
 * Runs a caller-supplied ProgressMethod while a small modal progress dialog is shown. In
 * DialogExecute the task runs on the UI thread from the dialog's first Activated event. In
 * DialogExecuteThread it runs on the caller's thread while a second thread hosts the dialog.
 * ProgressEventArgs is handed to the task: with an owner form it updates the controls directly,
 * otherwise it packs position, maximum and text into unmanaged memory and posts a registered
 * window message to CurrentHandle, where WndProc reads and frees it. Cancellation is a static
 * flag, set from the dialog and polled by the task through ProgressEventArgs.Cancel.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.olTemplatePhrases;
using ObroVik.AddIns.olTemplatePhrases.Localization;
using ObroVik.AddIns.Templates;
using ObroVik.NativeMethods;

namespace olTemplatePhrases
{
    [ComVisible(false)]
    public class ProgressForm : CommonFormOutlook
    {
        /// <summary>
        /// One registered message serves two commands: WParam holds a ProgressCommand value, and
        /// LParam holds a parameter buffer or zero.
        /// </summary>
        internal static WinAPI.CustomAPIMessage MsgProgressCommand = new WinAPI.CustomAPIMessage("WM_FDF_PROGRESSCOMMAND");
        /// <summary>
        /// Handle of the dialog that receives progress messages; zero means none, and SendParam
        /// then posts nothing. It is published by OnThreadStart and the Activated handler, and
        /// zeroed when each DialogExecute call starts and after the threaded dialog closes.
        /// </summary>
        internal static IntPtr CurrentHandle = IntPtr.Zero;
        static Thread thread = null;

        /// <summary>
        /// The dialog thread holds this for the whole life of its dialog; DialogExecuteThread holds
        /// it only while creating the thread object.
        /// </summary>
        private static readonly Mutex mutex = new Mutex(false);
        /// <summary>
        /// Reset when each DialogExecute call starts and set by the Cancel button or Escape.
        /// Nothing stops the task itself, so it must poll the flag to react.
        /// </summary>
        private static bool cancel = false;
        internal static bool Cancel
        {
            get
            {
                return cancel;
            }
        }

        /// <summary>
        /// Stays null for the threaded dialog, whose Activated handler then only publishes the
        /// handle.
        /// </summary>
        private ProgressMethod OnProgressMethod;
        /// <summary>
        /// Activated fires on every activation, so this flag keeps the task from starting a second
        /// time when the dialog regains focus.
        /// </summary>
        private bool activated;

        private System.ComponentModel.IContainer components;
        private ObroVik.AddIns.AdxControls.ProgressBar progressBar;
        private ObroVik.AddIns.AdxControls.Button buttonCancel;
        internal ObroVik.AddIns.AdxControls.Label labelHint;

        public ProgressForm()
        {
            InitializeComponent();
        }
        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            // The try/finally ensures ResumeLayout runs even if rescaling throws.
            try
            {
                this.SuspendLayout();
                this.ResetDPI(base.DPI, base.DPIFactor, true);
                setDPI();
            }
            finally
            {
                this.ResumeLayout();
            }
        }
        private void setDPI()
        {
        }
        /// <summary>
        /// With a null progressMethod the form only displays progress and does no work of its own.
        /// </summary>
        public ProgressForm(ProgressMethod progressMethod)
        {
            InitializeComponent();
            applyLanguage();
            activated = false;
            this.Activated += new System.EventHandler(this.OnProgressFormActivated);
            if (progressMethod != null)
            {
                OnProgressMethod = progressMethod;
            }
        }
        void applyLanguage()
        {
            this.Text = strings.ProductNameShort;
            this.labelHint.Text = messages.txtProcessForm;
            this.buttonCancel.Text = ui.textCancelButton;
        }
        /// <summary>
        /// Without the dialog, the task runs inline with an ownerless ProgressEventArgs and the
        /// result is always OK. With the dialog, the result is whatever ShowDialogEx returns once
        /// the task has run inside the Activated handler.
        /// </summary>
        public static DialogResult DialogExecute(ProgressMethod progressMethod, bool showProgressDialog)
        {
            CurrentHandle = IntPtr.Zero;
            cancel = false;

            // Если показывать диалог не надо, то сразу выходим
            if (!showProgressDialog)
            {
                // CurrentHandle was just zeroed, so the task's progress updates post nothing here.
                if (progressMethod != null)
                {
                    using (ProgressEventArgs v = new ProgressEventArgs(null))
                    {
                        progressMethod(v);
                    }
                }
                return DialogResult.OK;
            }

            ProgressForm newForm = new ProgressForm(progressMethod);
            {
                DialogResult retValue = newForm.ShowDialogEx(null);
                newForm.Dispose();
                return retValue;
            }
        }

        /// <summary>
        /// The task runs on the calling thread while the dialog lives on its own thread and only
        /// hears of progress through posted messages. The result reflects the cancel flag as it
        /// stands when the task returns.
        /// </summary>
        public static DialogResult DialogExecuteThread(ProgressMethod progressMethod, bool showProgressDialog)
        {
            CurrentHandle = IntPtr.Zero;
            cancel = false;

            // Если показывать диалог не надо, то сразу выходим
            if (!showProgressDialog)
            {
                if (progressMethod != null)
                {
                    using (ProgressEventArgs v = new ProgressEventArgs(null))
                    {
                        progressMethod(v);
                    }
                }
                return DialogResult.OK;
            }

            mutex.WaitOne();
            thread = new Thread(OnThreadStart);
            thread.Priority = ThreadPriority.Normal;
            mutex.ReleaseMutex();

            // The thread starts before the task runs so the dialog can appear, but progress
            // updates sent before its handle is published are dropped.
            thread.Start();
            if (progressMethod != null)
            {
                using (ProgressEventArgs v = new ProgressEventArgs(null))
                {
                    progressMethod(v);
                }
            }

            // If the dialog thread is still running after the task, ask its window to close.
            // Waits until the thread has created the form and published its handle.
            while (thread.IsAlive && ProgressForm.CurrentHandle == IntPtr.Zero)
            {
                Thread.Sleep(10);
            }
            // If the user already closed the dialog, the thread has ended and nothing is posted.
            if (thread.IsAlive)
            {
                MsgProgressCommand.PostMessage(ProgressForm.CurrentHandle,
                    (IntPtr)ProgressCommand.cmdTerminateThread, IntPtr.Zero);
            }

            thread = null;

            if (cancel)
            {
                return DialogResult.Cancel;
            }
            return DialogResult.OK;
        }

        /// <summary>
        /// Runs on the dialog thread. The handle is published before the modal loop starts, so the
        /// caller's posted messages find a window, and the mutex stays held until the dialog closes
        /// and the handle is cleared again.
        /// </summary>
        private static void OnThreadStart(object obj)
        {
            mutex.WaitOne();
            cancel = false;
            ProgressForm progressForm = new ProgressForm(null);
            ProgressForm.CurrentHandle = progressForm.Handle;
            // TopMost keeps this separately threaded dialog above other windows.
            progressForm.TopMost = true;
            progressForm.ShowDialogEx(null);
            ProgressForm.CurrentHandle = IntPtr.Zero;
            progressForm.Dispose();
            mutex.ReleaseMutex();
        }

        /// <summary>
        /// Used when the task runs on the UI thread. DoEvents lets the dialog repaint and handle
        /// Cancel clicks and Escape between the task's steps.
        /// </summary>
        internal void SetProgressValue(int pValue, int maxValue)
        {
            if (progressBar.Maximum != maxValue)
                progressBar.Maximum = maxValue;

            progressBar.Value = pValue;
            Application.DoEvents();
        }
        private void OnProgressFormActivated(System.Object sender, System.EventArgs e)
        {
            // Republished on every activation, so the threaded case also gets a handle if the form
            // is reactivated.
            ProgressForm.CurrentHandle = this.Handle;
            if (OnProgressMethod != null && !activated)
            {
                activated = true;
                Application.DoEvents();
                using (ProgressEventArgs v = new ProgressEventArgs(this))
                {
                    OnProgressMethod(v);
                }
                // Closes the dialog once the task returns.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void onButtonCancel_Click(object sender, System.EventArgs e)
        {
            cancel = true;
        }

        private void on_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so the form sees Escape before the focused
            // control does.
            if (e.KeyCode == Keys.Escape)
            {
                cancel = true;
                this.DialogResult = DialogResult.Cancel;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The base class handles the message first; the custom command is then interpreted on
            // top of it.
            base.WndProc(ref m);

            if (m.Msg == (int)MsgProgressCommand)
            {
                switch ((int)m.WParam)
                {
                    case (int)ProgressCommand.cmdParamChanged:
                        if (m.LParam != IntPtr.Zero)
                        {
                            // The buffer was allocated by SendParam with AllocHGlobal, and this
                            // handler owns it, freeing it once the fields are read.
                            ProgressValueParams progressPos = (ProgressValueParams)Marshal.PtrToStructure(m.LParam, typeof(ProgressValueParams));
                            string text = progressPos.Text;
                            if (!String.IsNullOrEmpty(text))
                            {
                                labelHint.Text = text;
                            }
                            // Only positive values are applied. For example, setting MaxValue to
                            // 50 posts Position 0 and MaxValue 50: the maximum becomes 50 and the
                            // bar's current value is left as it was.
                            if (progressPos.MaxValue > 0)
                            {
                                progressBar.Maximum = progressPos.MaxValue;
                            }
                            if (progressPos.Position > 0)
                            {
                                progressBar.Value = progressPos.Position;
                            }
                            Marshal.FreeHGlobal(m.LParam);
                        }
                        break;
                    case (int)ProgressCommand.cmdTerminateThread:
                        // Sent by DialogExecuteThread after its task returns; closing the dialog
                        // ends OnThreadStart.
                        this.DialogResult = DialogResult.OK;
                        break;
                }
            }
        }

        /// <summary>
        /// Closes the shared mutex; this needs to run after all dialog threads have finished with
        /// it.
        /// </summary>
        public static void FreeResource()
        {
            if (mutex != null)
            {
                mutex.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
            this.progressBar = new ObroVik.AddIns.AdxControls.ProgressBar();
            this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
            this.labelHint = new ObroVik.AddIns.AdxControls.Label();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(14, 29);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(325, 21);
            this.progressBar.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.buttonCancel.ButtonType = (ObroVik.AddIns.AdxControls.ButtonType)1;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.DisabledBadgeImage = null;
            this.buttonCancel.DisabledImage = null;
            this.buttonCancel.DisabledImageSprite = null;
            this.buttonCancel.DisableTableStyle = false;
            this.buttonCancel.Image = null;
            this.buttonCancel.ImageSprite = null;
            this.buttonCancel.Location = new System.Drawing.Point(124, 61);
            this.buttonCancel.MinimumSize = new System.Drawing.Size(24, 24);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(98, 27);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.WithArrow = false;
            this.buttonCancel.Click += new System.EventHandler(this.onButtonCancel_Click);
            // 
            // labelHint
            // 
            this.labelHint.AutoSize = true;
            this.labelHint.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelHint.LabelType = (ObroVik.AddIns.AdxControls.LabelType)1;
            this.labelHint.Location = new System.Drawing.Point(16, 7);
            this.labelHint.Name = "labelHint";
            this.labelHint.Size = new System.Drawing.Size(9, 15);
            this.labelHint.TabIndex = 2;
            this.labelHint.Text = "...";
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(353, 98);
            this.Controls.Add(this.labelHint);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.progressBar);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ProgressForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.on_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }


    /// <summary>
    /// progress dialog data
    /// </summary>
    public class ProgressEventArgs : EventArgs, IDisposable
    {
        private int position = 0;
        private int maxValue = 0;
        private string text = string.Empty;
        /// <summary>
        /// A null owner selects the message path, where updates go to whatever window CurrentHandle
        /// names.
        /// </summary>
        private ProgressForm owner = null;

        internal ProgressEventArgs(ProgressForm AOwner)
        {
            owner = AOwner;
        }

        /// <summary>
        /// maximum progress value
        /// </summary>
        internal int MaxValue
        {
            // Setting the maximum also resets the position to zero and reports both values at
            // once.
            set
            {
                this.maxValue = value;
                this.position = 0;
                if ((this.owner) != null)
                {
                    owner.SetProgressValue(position, this.maxValue);
                }
                else
                {
                    SendParam();
                }
            }
            get
            {
                return maxValue;
            }
        }

        /// <summary>
        /// progress dialog hint text
        /// </summary>
        internal string Text
        {
            set
            {
                // With an owner the label changes directly, otherwise the whole parameter set is
                // posted again.
                text = value;
                if ((this.owner) != null)
                {
                    owner.labelHint.Text = text;
                }
                else
                {
                    SendParam();
                }

            }
            get
            {
                return this.text;
            }
        }

        /// <summary>
        /// PostMessage returns without waiting, so ownership of the buffer passes to the receiving
        /// WndProc. When no handle is published, nothing is allocated.
        /// </summary>
        private void SendParam()
        {
            if (ProgressForm.CurrentHandle != IntPtr.Zero)
            {
                ProgressValueParams progressValueParams = new ProgressValueParams();
                progressValueParams.Position = this.position;
                progressValueParams.MaxValue = this.maxValue;
                progressValueParams.Text = this.text;
                IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf((object)progressValueParams));
                Marshal.StructureToPtr(progressValueParams, lParam, false);
                ProgressForm.MsgProgressCommand.PostMessage(ProgressForm.CurrentHandle, (IntPtr)ProgressCommand.cmdParamChanged, lParam);
            }
        }

        internal bool Cancel
        {
            get
            {
                return ProgressForm.Cancel;
            }
        }

        /// <summary>
        /// Reports the current position and then increments it, so the first call shows 0. For
        /// example, with MaxValue 3, three calls show 0, 1 and 2.
        /// </summary>
        internal void UpdatePosition()
        {
            if ((this.owner) != null)
            {
                owner.SetProgressValue(position, this.maxValue);
            }
            else
            {
                SendParam();
            }
            position++;
        }

        /// <summary>
        /// Clamps values above the maximum: with MaxValue 10, UpdatePosition(15) reports 10.
        /// </summary>
        internal void UpdatePosition(int aPosition)
        {
            this.position = aPosition;
            if (aPosition > maxValue)
                this.position = this.maxValue;
            if ((this.owner) != null)
            {
                owner.SetProgressValue(position, this.maxValue);
            }
            else
            {
                SendParam();
            }
        }

        /// <summary>
        /// Has no resources to release; it exists so the callers' using blocks compile.
        /// </summary>
        void IDisposable.Dispose()
        { }
    }
}
