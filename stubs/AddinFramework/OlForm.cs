// Stand-in for the add-in framework's region form (ObroVik.OL.ADXOlForm): a task pane form that the forms manager
// docks into a window of the Outlook host (the host window's region panel), inside a container control of the
// type the form asks for. A grip at the pane's inner edge resizes it (ADXSplitterMove may cancel that).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.MSO;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ObroVik.OL
{
    public enum ADXRegionState
    {
        Normal = 0,
        Hidden = 1,
        Floating = 2
    }

    public class ADXPostMessageReceivedEventArgs : EventArgs
    {
        internal ADXPostMessageReceivedEventArgs(IntPtr wParam)
        {
            WParam = wParam;
        }

        public IntPtr WParam { get; private set; }
    }

    public delegate void ADXPostMessageReceivedEventHandler(object sender, ADXPostMessageReceivedEventArgs e);

    public class ADXOlForm : Form
    {
        public delegate void BeforeFormShow_EventHandler();
        public delegate void AfterFormShow_EventHandler();
        public delegate void ADXSplitterMoveEventHandler(object sender, ADXSplitterMoveEventArgs e);

        public class ADXSplitterMoveEventArgs : CancelEventArgs
        {
            internal ADXSplitterMoveEventArgs(Size newRegionSize)
            {
                NewRegionSize = newRegionSize;
            }

            public Size NewRegionSize { get; private set; }
        }

        private Control region;
        private bool? visibleRequest;
        private bool showing;
        private float layoutFactor;
        private Point dragStart;
        private Size dragSize;
        private bool dragging;

        public ADXOlForm()
        {
            using (Graphics screen = Graphics.FromHwnd(IntPtr.Zero))
                DPI = (int)Math.Round(screen.DpiX);
            DPIFactor = DPI / 96f;
            layoutFactor = DPIFactor;
        }

        /// <summary>Raised before the form shows in its region; hiding the form in a handler keeps it hidden.</summary>
        public event BeforeFormShow_EventHandler ADXBeforeFormShow;
        public event AfterFormShow_EventHandler ADXAfterFormShow;
        public event ADXSplitterMoveEventHandler ADXSplitterMove;
        public event ADXPostMessageReceivedEventHandler ADXPostMessageReceived;

        /// <summary>The explorer or inspector whose window shows the form (the other one is null).</summary>
        public object ExplorerObj { get; private set; }
        public object InspectorObj { get; private set; }
        public ADXOlFormsCollectionItem Item { get; private set; }
        public IntPtr CurrentOutlookWindowHandle { get; private set; }
        public int DPI { get; private set; }
        public float DPIFactor { get; private set; }

        /// <summary>The form shows in the host window that is in front.</summary>
        public bool Active
        {
            get
            {
                ADXAddinModule module = ADXAddinModule.CurrentInstance;
                return Visible && module != null
                    && ((Outlook._Application)module.HostApplication).ActiveWindow() == (InspectorObj ?? ExplorerObj);
            }
        }

        public ADXRegionState RegionState
        {
            get { return Visible ? ADXRegionState.Normal : ADXRegionState.Hidden; }
        }

        /// <summary>Lays the form out for the DPI; scaleFont also scales its font.</summary>
        public void ResetDPI(int dpi, float dpiFactor, bool scaleFont)
        {
            float ratio = dpiFactor / layoutFactor;
            DPI = dpi;
            DPIFactor = dpiFactor;
            layoutFactor = dpiFactor;
            if (ratio == 1f)
                return;
            Scale(new SizeF(ratio, ratio));
            if (scaleFont)
                Font = new Font(Font.FontFamily, Font.Size * ratio, Font.Style);
        }

        /// <summary>Called before the form takes the DPI of a host window that differs from its own.</summary>
        protected virtual void OnADXBeforeDPIChanged()
        {
        }

        protected virtual void OnADXDPIChanged(int dpi, float dpiFactor)
        {
            DPI = dpi;
            DPIFactor = dpiFactor;
        }

        /// <summary>The control the form is placed in inside its region.</summary>
        protected virtual Type GetContainerControlType()
        {
            return typeof(Panel);
        }

        /// <summary>Raises ADXPostMessageReceived on the UI thread once the current work is done.</summary>
        public void ADXPostMessage(IntPtr wParam, IntPtr lParam)
        {
            if (!IsHandleCreated)
                CreateHandle();
            BeginInvoke((MethodInvoker)delegate
            {
                ADXAddinModule.Guard(() =>
                {
                    if (ADXPostMessageReceived != null)
                        ADXPostMessageReceived(this, new ADXPostMessageReceivedEventArgs(wParam));
                });
            });
        }

        /// <summary>Showing a hidden form in its region goes through ADXBeforeFormShow and ADXAfterFormShow.</summary>
        protected override void SetVisibleCore(bool value)
        {
            if (value && region != null && !showing && visibleRequest != true)
            {
                showInRegion();
                return;
            }
            visibleRequest = value;
            base.SetVisibleCore(value);
            if (region != null)
                region.Visible = value;
        }

        /// <summary>Places the form in the region panel of the host window of an explorer or inspector.</summary>
        internal void Attach(ADXOlFormsCollectionItem item, Outlook.WindowClass window, DockStyle dock)
        {
            Item = item;
            // The region first takes the form's own size: its height at the bottom, its width at the side.
            Size design = ClientSize;
            if (window is Outlook._Inspector)
                InspectorObj = window;
            else
                ExplorerObj = window;
            Form hostWindow = window.Window;
            CurrentOutlookWindowHandle = hostWindow.Handle;
            Enabled = item.Enabled;

            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
            Control container = (Control)Activator.CreateInstance(GetContainerControlType());
            container.Dock = DockStyle.Fill;
            container.Controls.Add(this);

            Control grip = new Control();
            grip.Dock = dock == DockStyle.Bottom ? DockStyle.Top : DockStyle.Left;
            grip.Cursor = dock == DockStyle.Bottom ? Cursors.HSplit : Cursors.VSplit;
            grip.Width = grip.Height = 4;
            grip.MouseDown += (s, e) => { dragging = true; dragStart = Cursor.Position; dragSize = region.Size; };
            grip.MouseMove += (s, e) => { if (dragging) drag(dock); };
            grip.MouseUp += (s, e) => dragging = false;

            region = window.RegionPanel;
            region.Dock = dock;
            if (dock == DockStyle.Bottom)
                region.Height = design.Height + grip.Height;
            else
                region.Width = design.Width + grip.Width;
            region.Controls.Add(container);
            region.Controls.Add(grip);

            int windowDpi;
            using (Graphics graphics = hostWindow.CreateGraphics())
                windowDpi = (int)Math.Round(graphics.DpiX);
            if (windowDpi != DPI)
            {
                OnADXBeforeDPIChanged();
                OnADXDPIChanged(windowDpi, windowDpi / 96f);
            }
        }

        /// <summary>
        /// Shows the form, raises ADXBeforeFormShow, and unless a handler hid the form again shows its region and
        /// raises ADXAfterFormShow.
        /// </summary>
        private void showInRegion()
        {
            showing = true;
            try
            {
                visibleRequest = true;
                base.SetVisibleCore(true);
                ADXAddinModule.Guard(() => { if (ADXBeforeFormShow != null) ADXBeforeFormShow(); });
                if (visibleRequest == false)
                    return;
                region.Visible = true;
            }
            finally
            {
                showing = false;
            }
            ADXAddinModule.Guard(() => { if (ADXAfterFormShow != null) ADXAfterFormShow(); });
        }

        private void drag(DockStyle dock)
        {
            Point now = Cursor.Position;
            Size size = dock == DockStyle.Bottom
                ? new Size(dragSize.Width, dragSize.Height + dragStart.Y - now.Y)
                : new Size(dragSize.Width + dragStart.X - now.X, dragSize.Height);
            ADXSplitterMoveEventArgs args = new ADXSplitterMoveEventArgs(size);
            ADXAddinModule.Guard(() => { if (ADXSplitterMove != null) ADXSplitterMove(this, args); });
            if (!args.Cancel)
                region.Size = size;
        }
    }
}
