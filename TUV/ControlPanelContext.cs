using System;
using System.Threading;
using Talrelor.Console.Utilities;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A C# wrapper that uses Using statement to automatically
    /// Lock and Unlock the same Mutex to ensure that only one ControlPanel
    /// instance is processed at one time.
    /// </summary>
    class ControlPanelContext : IDisposable
    {
        /// <summary>
        /// Set only when WaitOne returns true, so Dispose releases the mutex only if this instance
        /// acquired it.
        /// </summary>
        private bool isLocked = false;

        public ControlPanelContext()
        {
            Lock();
        }

        private void Lock()
        {
            // The named mutex is created once per process and shared by every instance through the
            // static field.
            if (mutex == null)
            {
                MutexSecurity.MutexCreator creator = new MutexSecurity.MutexCreator();
                mutex = creator.CreateMutexNoSecurity("TUVControlPanelContext");
            }
            // Blocks with no timeout until the other holder releases the named mutex.
            isLocked = mutex.WaitOne();
        }

        public bool IsLocked { get { return isLocked; } }

        public void Dispose()
        {
            // Dispose must run on the thread that called WaitOne, because ReleaseMutex fails on
            // any other thread.
            if (isLocked) mutex.ReleaseMutex();
        }
        private static Mutex mutex = null;

    }
}
