/*
 * Passes reader monitoring through to a platform-specific implementation chosen in the
 * constructor. On Unix it wraps SCReaderMonitoring, and on any other platform construction throws
 * NotSupportedException. Every member, event subscription included, forwards straight to that
 * inner monitor.
 */
using System;

using Almero.Reader;

namespace Almero.Internal
{
	class ReaderMonitor : IReaderMonitor
	{
		private readonly IReaderMonitor mMonitor;

		public bool IsMonitored => mMonitor.IsMonitored;

        public ReaderMonitor()
        {
			var platform = Environment.OSVersion.Platform;
			if (PlatformID.Unix == platform)
			{
				mMonitor = new SCReaderMonitoring();
			}
			else
			{
				throw new NotSupportedException(String.Format("The {0} OS is not supported.", platform));
			}
		}

        public void Dispose()
		{
			mMonitor.Dispose();
		}

		public bool StartMonitoring() => mMonitor.StartMonitoring();
		public bool StopMonitoring() => mMonitor.StopMonitoring();


        /// <summary>
        /// Handlers are stored on the inner monitor, not here, so removing one must go through this
        /// same forwarding.
        /// </summary>
        public event ReaderMonitorEventHandler DeviceAttached
        {
            add
            {
				mMonitor.DeviceAttached += value;
            }

            remove
            {
				mMonitor.DeviceAttached -= value;
			}
        }

        public event ReaderMonitorEventHandler DeviceDetached
        {
            add
            {
				mMonitor.DeviceDetached += value;
            }

            remove
            {
				mMonitor.DeviceDetached -= value;
			}
        }
    }
}
