using System;
using System.Collections.Generic;

namespace Almero.Reader
{
    public interface IReaderDetector
    {
        IList<String> Devices { get; }
        IList<IReader> Detect();
        IReader GetReader(string name);
    }

    public delegate void ReaderMonitorEventHandler(string deviceName);

    public interface IReaderMonitor : IDisposable
    {
        bool IsMonitored { get; }
        bool StartMonitoring();
        bool StopMonitoring();

        event ReaderMonitorEventHandler DeviceAttached;
        event ReaderMonitorEventHandler DeviceDetached;
    }

    /// <summary>The ALPAR reader service (Windows only); on other systems its readers are reached through PC/SC.</summary>
    public static class AlparReader
    {
        public const String Service_Name = "AlparService";
        public static readonly String Name = ReaderType.ALPAR.ToString();
        public const String UnsupportedOs = "The ALPAR reader is not supported on this operating system.";
    }
}
