using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Almero.Reader;

namespace Almero.Internal
{
    internal class UnixPcscDetector : PcscDetector
    {
    }

    internal class WindowsPcscDetector : PcscDetector
    {
    }

    /// <summary>Readers of the ALPAR Windows service; that service's own protocol is not part of this program.</summary>
    internal class AlparDetector : IReaderDetector
    {
        /// <summary>
        /// Every member throws NotSupportedException.
        /// </summary>
        public IList<String> Devices => throw new NotSupportedException(AlparReader.UnsupportedOs);

        public IList<IReader> Detect() => throw new NotSupportedException(AlparReader.UnsupportedOs);

        public IReader GetReader(string name) => throw new NotSupportedException(AlparReader.UnsupportedOs);
    }

    /// <summary>Watches the PC/SC reader list and reports readers attached and detached.</summary>
    internal class PcscMonitor : IReaderMonitor
    {
        private static readonly TimeSpan POLL_INTERVAL = TimeSpan.FromSeconds(1);
        private readonly PcscDetector mDetector = new PcscDetector();
        private Timer mTimer;
        private IList<String> mDevices;

        public bool IsMonitored => mTimer != null;

        public event ReaderMonitorEventHandler DeviceAttached;
        public event ReaderMonitorEventHandler DeviceDetached;

        public bool StartMonitoring()
        {
            if (IsMonitored)
            {
                return false;
            }
            // This baseline snapshot keeps readers that are already attached from being reported
            // as new.
            mDevices = mDetector.Devices;
            // Callbacks run on thread-pool threads, so DeviceAttached and DeviceDetached are
            // raised there.
            mTimer = new Timer(Poll, null, POLL_INTERVAL, POLL_INTERVAL);
            return true;
        }

        public bool StopMonitoring()
        {
            if (!IsMonitored)
            {
                return false;
            }
            // Timer.Dispose does not wait for a running callback, so one poll may still raise
            // events after this returns.
            mTimer.Dispose();
            mTimer = null;
            return true;
        }

        private void Poll(object state)
        {
            IList<String> devices = mDetector.Devices;
            // Except compares as sets, so a name listed twice is reported at most once.
            foreach (String device in devices.Except(mDevices))
            {
                DeviceAttached?.Invoke(device);
            }
            foreach (String device in mDevices.Except(devices))
            {
                DeviceDetached?.Invoke(device);
            }
            mDevices = devices;
        }

        public void Dispose()
        {
            StopMonitoring();
        }
    }

    internal class SCReaderMonitoring : PcscMonitor
    {
    }
}
