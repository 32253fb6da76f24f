/*
 * Interprets card status words and defines communication exceptions that carry a transaction
 * status and a numeric priority. It also picks reader detectors and monitors by reader type and
 * platform. CreateDetector sends a PCSC name straight to PcscDetector. Any other name goes to
 * Create on Unix, or elsewhere to the service-checking GetWindowsReader, which may hand over to
 * the OS-version overload. Names the platform does not support end in ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using PCSC;
using PCSC.Exceptions;
using Almero.Internal;

namespace Almero.Reader
{
    public static class ApduResponseExtensions
    {
        /// <summary>
        /// Exact SUCCESS returns true with length left at -1. Otherwise the high byte is compared
        /// with SUCCESS_WITH_RESPONSE, and on a match the low byte goes to length, so a low byte of
        /// 0x20 gives length 32.
        /// </summary>
        public static bool IsSuccess(this ApduResponse response, out int length)
        {
            length = -1;
            if (response == ApduResponse.SUCCESS)
            {
                return true;
            }

            bool isSuccess = (response & ApduResponse.MASK_HIGH) == ApduResponse.SUCCESS_WITH_RESPONSE;
            if (isSuccess)
            {
                length = (ushort)response & 0xFF;
            }
            return isSuccess;
        }
    }

    public class CommunicationException : Exception
    {
        /// <summary>
        /// Default priority for exceptions without their own. Subclasses hide this constant with
        /// new and override GetPriority, so callers should use GetPriority to get the runtime
        /// type's value: NoSmartCardReaderException and SmartCardReaderException give 0,
        /// NoSmartCardException gives 1, and SmartCardException keeps int.MaxValue.
        /// </summary>
        public const int Priority = int.MaxValue;
        public readonly ReaderTransactionStatus Status;
        public virtual int GetPriority() { return Priority; }


        public CommunicationException(ReaderTransactionStatus status)
        {
            this.Status = status;
        }

        public CommunicationException(string message, ReaderTransactionStatus status) : base(message)
        {
            this.Status = status;
        }

        public CommunicationException(string message, Exception innerException, ReaderTransactionStatus status) : base(message, innerException)
        {
            this.Status = status;
        }
    }

    public static class DetectorFactory
    {
        public static IReaderDetector GetWindowsReader(Version osVersion, string name, PlatformID platform, Func<Version, string, PlatformID, IReaderDetector> factory)
        {
            // Any failure here, including a missing service or an exception thrown by factory, is
            // swallowed and falls through to Create.
            try
            {
                using (System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(AlparReader.Service_Name))
                {
                    if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Running)
                    {
                        // From CreateDetector the factory is the three-argument overload. With OS
                        // major version 10 or higher and the service running, an Alpar name yields
                        // AlparDetector; an ArgumentException from UwpCreate is caught below and
                        // Create is used instead.
                        return factory.Invoke(osVersion, name, platform);
                    }
                }
            }
            catch
            {
            }

            return Create(name, platform);
        }

        public static IReaderDetector GetWindowsReader(Version osVersion, string name, PlatformID platform)
        {
            if (osVersion.Major >= 10)
            {
                return UwpCreate(name);
            }

            return Create(name, platform);
        }

        public static IReaderDetector Create(string name)
        {
            return CreateDetector(name);
        }

        public static IList<IReaderDetector> CreateMany(params string[] names)
        {
            // Builds one detector per name in order; the first unsupported name throws and no list
            // is returned.
            return names.Select(name => CreateDetector(name)).ToList();
        }

        private static IReaderDetector CreateDetector(string name)
        {
            // Compares with the enum member's name text, so the match is exact and case-sensitive.
            if (ReaderType.PCSC.ToString() == name)
            {
                return new PcscDetector();
            }

            var osVersion = Environment.OSVersion.Version;
            var platform = Environment.OSVersion.Platform;
            if (PlatformID.Unix == platform)
            {
                return Create(name, platform);
            }

            return GetWindowsReader(osVersion, name, platform, GetWindowsReader);
        }

        private static IReaderDetector UwpCreate(string name)
        {
            if (name.Equals(AlparReader.Name))
            {
                return new AlparDetector();
            }

            throw new ArgumentException(AlparReader.UnsupportedOs);
        }

        private static IReaderDetector Create(string name, PlatformID platform)
        {
            // The Alpar name is the only one accepted; the platform only chooses between the Unix
            // and Windows PC/SC detectors.
            if (name.Equals(AlparReader.Name))
            {
                return (PlatformID.Unix == platform)
                    ? new UnixPcscDetector()
                    : new WindowsPcscDetector();
            }

            throw new ArgumentException(AlparReader.UnsupportedOs);
        }
    }

    public class InvalidCardException : Exception
    {
        public InvalidCardException() : base()
        {
        }
    }

    /// <summary>The card has no Tachograph_G2 application or a first generation structure.</summary>
    public class NoSecondGenerationCardException : InvalidCardException
    {
    }

    public class NoSmartCardException : CommunicationException
    {
        public new const int Priority = 1;
        /// <summary>
        /// This private static field hides the inherited Status field inside the class. It only
        /// supplies the value passed to the base constructor, which stores it in the public
        /// instance field.
        /// </summary>
        private static readonly ReaderTransactionStatus Status = ReaderTransactionStatus.CARD_ERROR;

        public NoSmartCardException() : base(Status)
        {
        }
        public NoSmartCardException(string message) : base(message, Status)
        {
        }
        public NoSmartCardException(string message, Exception innerException) : base(message, innerException, Status)
        {
        }

        public override int GetPriority()
        {
            return Priority;
        }
    }

    public class NoSmartCardReaderException : CommunicationException
    {
        public new const int Priority = 0;
        private static readonly ReaderTransactionStatus Status = ReaderTransactionStatus.SCR_ERROR;

        public NoSmartCardReaderException() : base(Status)
        {
        }
        public NoSmartCardReaderException(string message) : base(message, Status)
        {
        }
        public NoSmartCardReaderException(string message, Exception innerException) : base(message, innerException, Status)
        {
        }

        public override int GetPriority()
        {
            return Priority;
        }
    }

    public class ReaderMonitorFactory
    {
        /// <summary>
        /// A single shared instance is created when the type loads, and the private constructor
        /// prevents other instances.
        /// </summary>
        private static ReaderMonitorFactory Instance_ = new ReaderMonitorFactory();
        public static ReaderMonitorFactory Instance { get { return Instance_; } }
        private ReaderMonitorFactory() { }

        public IReaderMonitor GetMonitor(ReaderType readerType)
        {
            switch (readerType)
            {
                case ReaderType.ALPAR:
                    return new ReaderMonitor();
                case ReaderType.PCSC:
                    return new PcscMonitor();
                default:
                    // Reader types not listed here give null rather than an exception.
                    return null;
            }
        }

        public IList<IReaderMonitor> GetMonitors(params ReaderType[] readerTypes)
        {
            var monitors = new List<IReaderMonitor>();
            foreach (ReaderType readerType in readerTypes)
            {
                // Null monitors are skipped, so the result can be shorter than readerTypes; a
                // repeated type gets a new monitor each time.
                var monitor = GetMonitor(readerType);
                if (monitor != null)
                {
                    monitors.Add(monitor);
                }
            }
            return monitors;
        }
    }

    public class SmartCardException : CommunicationException
    {
        /// <summary>
        /// Holds the status word the card returned, kept alongside the CARD_ERROR transaction
        /// status.
        /// </summary>
        public readonly ApduResponse CardStatus;
        private static readonly ReaderTransactionStatus Status = ReaderTransactionStatus.CARD_ERROR;

        public SmartCardException(ApduResponse cardStatus) : base(Status)
        {
            CardStatus = cardStatus;
        }
        public SmartCardException(string message, ApduResponse cardStatus) : base(message, Status)
        {
            CardStatus = cardStatus;
        }
        public SmartCardException(string message, ApduResponse cardStatus, Exception innerException) : base(message, innerException, Status)
        {
            CardStatus = cardStatus;
        }
    }

    public class SmartCardReaderException : CommunicationException
    {
        public new const int Priority = 0;
        private static readonly ReaderTransactionStatus Status = ReaderTransactionStatus.SCR_ERROR;

        public SmartCardReaderException() : base(Status)
        {
        }
        public SmartCardReaderException(string message) : base(message, Status)
        {
        }
        public SmartCardReaderException(string message, Exception innerException) : base(message, innerException, Status)
        {
        }

        public override int GetPriority()
        {
            return Priority;
        }
    }
}
