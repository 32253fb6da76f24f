// Stand-in for pcsc-sharp's exceptions (namespace PCSC.Exceptions), only those PresTacho names.
using System;

namespace PCSC.Exceptions
{
    /// <summary>
    /// Here the message is only the enum name of the error, not pcsc-sharp's text for it.
    /// </summary>
    public class PCSCException : Exception
    {
        public PCSCException(SCardError error) : base(error.ToString())
        {
            SCardError = error;
        }

        public SCardError SCardError { get; }
    }

    public class NoServiceException : PCSCException
    {
        public NoServiceException(SCardError error) : base(error)
        {
        }
    }

    public class SharingViolationException : PCSCException
    {
        public SharingViolationException(SCardError error) : base(error)
        {
        }
    }

    public class UnresponsiveCardException : PCSCException
    {
        public UnresponsiveCardException(SCardError error) : base(error)
        {
        }
    }

    public class RemovedCardException : PCSCException
    {
        public RemovedCardException(SCardError error) : base(error)
        {
        }
    }
}
