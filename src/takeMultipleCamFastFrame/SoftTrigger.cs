using System;
using Lumenera.USB;

namespace takesnapshot
{
    /// <summary>
    /// Keeps the handle and the frame buffers by reference; Dispose leaves both untouched.
    /// </summary>
    public class SoftTrigger : IDisposable
    {
        private int syncHandle;
        private byte[][][] pdata;

        public SoftTrigger(int syncHandle, byte[][][] pdata)
        {
            this.syncHandle = syncHandle;
            this.pdata = pdata;
        }

        // Trigger N takes one synchronous snapshot of all cameras into frame set N-1
        public int Ntrigger
        {
            // Ntrigger counts from 1: zero, or more than pdata.Length, throws
            // IndexOutOfRangeException.
            set { api.TakeSynchronousSnapshots(syncHandle, pdata[value - 1]); }
        }

        // nothing to release: synchronous mode stays on for the next trigger
        public void Dispose()
        {
        }
    }
}
