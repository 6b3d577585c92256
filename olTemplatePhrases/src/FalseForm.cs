/*
 * Builds a borderless, non-selectable form holding the template tree, preview and combo controls;
 * InitThread creates one on a background STA thread at highest priority and disposes it about 10
 * ms later.
 */
using System.Threading;
using System.Windows.Forms;

namespace olTemplatePhrases {
  public partial class FalseForm : Form {
    static FalseForm form;

    public FalseForm() {
      InitializeComponent();
      this.SuspendLayout();
      this.SetStyle(ControlStyles.Selectable, false);
      FormBorderStyle = FormBorderStyle.None;
      this.ResumeLayout();
    }

    public static void InitThread() {
      var thread = new Thread(() => {
        form = new FalseForm();
        Thread.Sleep(10);
        form.Dispose();
      });
      thread.SetApartmentState(ApartmentState.STA);
      thread.Priority = ThreadPriority.Highest;
      thread.IsBackground = true;
      thread.Start();
    }
  }
}
