namespace Talrelor.ACQUITY
{
	using System;
	using System.Threading;
	using Talrelor.Console.Utilities;

	// The ControlPanelContext is designed to let a 'control panel' send a command to the device
	// and guarantee that no other control panel is sending commands at the same time. We need this
	// guarantee because until the command completes sending, it could be changed by another sender.

	internal class ControlPanelContext : IDisposable
	{
		private static Mutex m = null;
    bool isLocked = false;


		public ControlPanelContext()
		{
			Lock();
		}

		private void Lock()
		{
			// Created once and kept in a static field, so every context in this process waits on
			// the same mutex.
			if (m == null)
			{
				MutexSecurity.MutexCreator mutexCreator = new MutexSecurity.MutexCreator();
				m = mutexCreator.CreateMutexNoSecurity("CMControlPanelContext");
			}

			// Try to lock the Mutex. The lock lasts until this context is disposed.
      isLocked = m.WaitOne();
		}

    public bool IsLocked
    {
      get {return isLocked;}
    }


		public void Dispose()
		{
      // Mutex ownership is per thread, so dispose on the thread that took the lock.
      if (isLocked)
			  m.ReleaseMutex();
		}
	}
}
