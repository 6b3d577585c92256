// Stand-in for the Outlook host: the program's start. Run it from its build folder (under Mono with
// MONO_IOMAP=all and a display); it loads the add-in beside it and shows the main window until it is closed.
using System;
using System.Windows.Forms;

namespace OutlookHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Host host = new Host();
            host.Start();
            Application.Run(host.MainWindow);
        }
    }
}
