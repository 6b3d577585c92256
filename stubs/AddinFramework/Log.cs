// Stand-in for the add-in framework's log (ObroVik.OL.Log): messages go to the trace listeners of the process.
using System.Diagnostics;

namespace ObroVik.OL
{
    public static class Log
    {
        public static void AddException(string message, string exception)
        {
            Trace.WriteLine(message + ": " + exception, "ObroVik.OL");
        }
    }
}
