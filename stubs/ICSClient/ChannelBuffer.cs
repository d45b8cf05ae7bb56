// Stand-in for the instrument control service's client library: a status channel of one module.
// It polls the module's driver and passes each changed status on.
using System;
using System.Threading;
using INSTRUMENTIFCLib;

namespace ICSClient
{
    /// <summary>
    /// The status channel of one module.
    /// </summary>
    public class ChannelBuffer : IDisposable
    {
        /// <summary>
        /// A module's state ("InstrStatus_IDLE", ...) and its status document.
        /// </summary>
        public delegate void DetailedStatusEventHandler(string currentState, string statusDetail);

        private DetailedStatusEventHandler detailedStatusArrived;

        /// <summary>
        /// Raised when the module's state or status document changes; a new handler gets the
        /// current status at the next poll.
        /// </summary>
        public event DetailedStatusEventHandler DetailedStatusArrived
        {
            add { lock (this) { detailedStatusArrived += value; lastState = null; } }
            remove { lock (this) { detailedStatusArrived -= value; } }
        }

        private string id;
        private string lastState = null;
        private string lastDetail = null;
        private Timer timer;

        /// <summary>
        /// Opens the channel of the module with this id, polled every interval milliseconds.
        /// </summary>
        public ChannelBuffer(string id, int interval)
        {
            this.id = id;
            timer = new Timer(delegate { Poll(); }, null, 0, interval);
        }

        /// <summary>
        /// Reads the module's status now and raises DetailedStatusArrived if it changed.
        /// </summary>
        public void Poll()
        {
            string state = _InstrStatus.InstrStatus_NOTFOUND.ToString();
            string detail = "";
            IInstrument instrument = Instruments.Find(id);
            if (instrument != null)
            {
                _InstrStatus status;
                sbyte unused;
                instrument.GetStatusDetail(out status, out unused, out detail);
                state = status.ToString();
            }
            DetailedStatusEventHandler handler;
            lock (this)
            {
                if (state == lastState && detail == lastDetail)
                    return;
                lastState = state;
                lastDetail = detail;
                handler = detailedStatusArrived;
            }
            if (handler != null)
                handler(state, detail);
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
