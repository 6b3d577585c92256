/*
 * Lets the DoWork handler be stopped by force: OnDoWork records the thread it runs on, and Abort
 * calls Thread.Abort on that thread. The resulting ThreadAbortException is turned into a cancelled
 * result instead of ending the thread.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Threading;

namespace ObroVik.AddIns.Common
{
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        private Thread _workerThread;

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            _workerThread = Thread.CurrentThread;
            try
            {
                base.OnDoWork(e);
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true; //We must set Cancel property to true!
                Thread.ResetAbort(); //Prevents ThreadAbortException propagation
            }
            finally
            {
                // The thread is forgotten once the work ends by any path, so a later Abort does
                // nothing.
                _workerThread = null;
            }
        }

        public virtual void Abort()
        {
            if (_workerThread != null)
            {
                // A thread that is sleeping, waiting or joining is not aborted, and the stored
                // thread stays set.
                if ((_workerThread.ThreadState & ThreadState.WaitSleepJoin) == ThreadState.WaitSleepJoin)
                    return;


                _workerThread.Abort();
                _workerThread = null;
            }
        }
    }
}
