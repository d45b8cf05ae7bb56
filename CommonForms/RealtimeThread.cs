using System;
using System.Threading;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Fetches a page's status on a worker thread and hands it to the page's thread: each
    /// Interval while EnableUpdates is true, and once on OneShotUpdate. RealTimeThreadEvent runs on
    /// the worker and gives the status; DisplayStatusDataEvent gets it on the control's thread.
    /// The worker ends when the control is disposed.
    /// </summary>
    public class RealtimeThread
    {
        /// <summary>
        /// Fetches the status, on the worker thread.
        /// </summary>
        public delegate void RealTimeThreadHandler(out object statusObject);

        /// <summary>
        /// Shows the status, on the control's thread.
        /// </summary>
        public delegate void DisplayStatusDataHandler(object statusObject);

        /// <summary>
        /// Milliseconds between two updates.
        /// </summary>
        public const int Interval = 1000;

        private Control control;
        private Thread worker;
        private AutoResetEvent wake = new AutoResetEvent(false);
        private volatile bool enableUpdates;
        private volatile bool oneShot;
        private volatile bool stopped;

        /// <summary>
        /// Raised on the worker thread to fetch the status.
        /// </summary>
        public event RealTimeThreadHandler RealTimeThreadEvent;

        /// <summary>
        /// Raised on the control's thread with the status fetched.
        /// </summary>
        public event DisplayStatusDataHandler DisplayStatusDataEvent;

        /// <summary>
        /// Updates for this control; they start with EnableUpdates or OneShotUpdate.
        /// </summary>
        public RealtimeThread(Control control)
        {
            this.control = control;
            control.Disposed += delegate { stopped = true; wake.Set(); };
        }

        /// <summary>
        /// True updates every Interval; false stops after the update under way.
        /// </summary>
        public bool EnableUpdates
        {
            get { return enableUpdates; }
            set
            {
                enableUpdates = value;
                if (value)
                    Start();
            }
        }

        /// <summary>
        /// One update now, whether or not updates are enabled.
        /// </summary>
        public void OneShotUpdate()
        {
            oneShot = true;
            Start();
        }

        private void Start()
        {
            lock (wake)
            {
                if (worker == null && !stopped)
                {
                    worker = new Thread(Run);
                    worker.IsBackground = true;
                    worker.Name = "RealtimeThread";
                    worker.Start();
                }
            }
            wake.Set();
        }

        private void Run()
        {
            while (!stopped)
            {
                if (oneShot || enableUpdates)
                {
                    oneShot = false;
                    Update();
                }
                wake.WaitOne(Interval);
            }
        }

        private void Update()
        {
            object status = null;
            try
            {
                RealTimeThreadHandler fetch = RealTimeThreadEvent;
                if (fetch != null)
                    fetch(out status);
                DisplayStatusDataHandler display = DisplayStatusDataEvent;
                if (display != null && control.IsHandleCreated && !control.IsDisposed)
                    control.BeginInvoke(display, status);
            }
            catch (Exception e)
            {
                if (!stopped)
                    TraceLog.WriteException(e, "RealtimeThread");
            }
        }
    }
}
