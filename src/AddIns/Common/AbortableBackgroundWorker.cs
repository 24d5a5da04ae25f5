/*
 * Extends BackgroundWorker so running work can be stopped by aborting the thread that runs DoWork.
 * OnDoWork records that thread under a lock, and Abort aborts it and clears it, after which
 * OnDoWork marks the run cancelled and cancels the abort.
 */
using System.ComponentModel;
using System.Threading;

namespace ObroVik.AddIns.Common
{
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        private Thread _workerThread;
        private readonly object _threadLock = new object();

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            lock (_threadLock)
            {
                _workerThread = Thread.CurrentThread;
            }
            try
            {
                try
                {
                    base.OnDoWork(e);
                }
                finally
                {
                    // Clearing in finally means an Abort call made after the handler returns finds
                    // null and does nothing.
                    lock (_threadLock)
                    {
                        _workerThread = null;
                    }
                }
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true; //We must set Cancel property to true!
                Thread.ResetAbort(); //Prevents ThreadAbortException propagation
            }
        }
        public virtual void Abort()
        {
            lock (_threadLock)
            {
                if (_workerThread != null)
                {
                    _workerThread.Abort();
                    _workerThread = null;
                }
            }
        }
    }
}
