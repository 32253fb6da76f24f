// Stand-in for pcsc-sharp's context and reader types (namespace PCSC), only the members PresTacho calls;
// the readers and the card are simulated (see Simulation.cs).
using System;
using System.IO;
using System.Linq;

using PCSC.Exceptions;

namespace PCSC
{
    public enum SCardScope
    {
        User = 0,
        Terminal = 1,
        System = 2
    }

    public enum SCardShareMode
    {
        Exclusive = 1,
        Shared = 2,
        Direct = 3
    }

    public enum SCardProtocol
    {
        Unset = 0,
        T0 = 1,
        T1 = 2
    }

    public enum SCardReaderDisposition
    {
        Leave = 0,
        Reset = 1,
        Unpower = 2,
        Eject = 3
    }

    public enum SCardError
    {
        Success = 0,
        InsufficientBuffer = unchecked((int)0x80100008),
        UnknownReader = unchecked((int)0x80100009),
        NoService = unchecked((int)0x8010001D),
        UnresponsiveCard = unchecked((int)0x80100066),
        ResetCard = unchecked((int)0x80100068),
        RemovedCard = unchecked((int)0x80100069)
    }

    [Flags]
    public enum SCRState
    {
        Unaware = 0x0000,
        Unavailable = 0x0008,
        Empty = 0x0010,
        Present = 0x0020
    }

    public interface ISCardContext : IDisposable
    {
        string[] GetReaders();
        bool IsValid();
        void Release();
        ICardReader ConnectReader(string readerName, SCardShareMode mode, SCardProtocol preferredProtocol);
    }

    public interface ICardReader : IDisposable
    {
        bool IsConnected { get; }
        void Disconnect(SCardReaderDisposition disposition);
        void Reconnect(SCardShareMode mode, SCardProtocol preferredProtocol, SCardReaderDisposition initialExecution);
        int Transmit(byte[] sendBuffer, byte[] receiveBuffer);
    }

    public class ContextFactory
    {
        public static ContextFactory Instance { get; } = new ContextFactory();

        private ContextFactory()
        {
        }

        /// <summary>
        /// The scope is ignored in this stub, and an unset reader setting gives NoServiceException,
        /// as pcsc-sharp does when the PC/SC service is not running.
        /// </summary>
        public ISCardContext Establish(SCardScope scope)
        {
            if (Simulation.Readers() == null)
            {
                throw new NoServiceException(SCardError.NoService);
            }
            return new SCardContext();
        }
    }

    internal class SCardContext : ISCardContext
    {
        private bool valid = true;

        public string[] GetReaders()
        {
            return (Simulation.Readers() ?? Enumerable.Empty<System.Collections.Generic.KeyValuePair<string, string>>()).Select(reader => reader.Key).ToArray();
        }

        public bool IsValid()
        {
            return valid;
        }

        public void Release()
        {
            valid = false;
        }

        public void Dispose()
        {
            Release();
        }

        public ICardReader ConnectReader(string readerName, SCardShareMode mode, SCardProtocol preferredProtocol)
        {
            if (!Simulation.IsKnown(readerName))
            {
                throw new PCSCException(SCardError.UnknownReader);
            }
            var reader = new CardReader(readerName);
            reader.PowerUp();
            return reader;
        }
    }

    internal class CardReader : ICardReader
    {
        private readonly string readerName;
        private SimulatedCard card;

        public CardReader(string readerName)
        {
            this.readerName = readerName;
        }

        public bool IsConnected { get; private set; }

        /// <summary>Reads the card afresh from its image file (card reset); no file means no card.</summary>
        internal void PowerUp()
        {
            if (!Simulation.IsCardPresent(readerName))
            {
                throw new RemovedCardException(SCardError.RemovedCard);
            }
            try
            {
                card = new SimulatedCard(Simulation.CardFile(readerName));
            }
            catch (Exception)
            {
                throw new UnresponsiveCardException(SCardError.UnresponsiveCard);
            }
            IsConnected = true;
        }

        /// <summary>
        /// The disposition is ignored here: the card is not reset, unpowered or ejected, only
        /// dropped, and the next PowerUp reads its image file afresh.
        /// </summary>
        public void Disconnect(SCardReaderDisposition disposition)
        {
            IsConnected = false;
            card = null;
        }

        /// <summary>
        /// Mode, protocol and disposition are ignored in this stub, and every reconnect re-reads
        /// the card image, so it acts as a reset.
        /// </summary>
        public void Reconnect(SCardShareMode mode, SCardProtocol preferredProtocol, SCardReaderDisposition initialExecution)
        {
            PowerUp();
        }

        public int Transmit(byte[] sendBuffer, byte[] receiveBuffer)
        {
            if (!IsConnected || !Simulation.IsCardPresent(readerName))
            {
                throw new RemovedCardException(SCardError.RemovedCard);
            }
            byte[] response = card.Process(sendBuffer);
            if (response.Length > receiveBuffer.Length)
            {
                throw new PCSCException(SCardError.InsufficientBuffer);
            }
            response.CopyTo(receiveBuffer, 0);
            return response.Length;
        }

        public void Dispose()
        {
            Disconnect(SCardReaderDisposition.Leave);
        }
    }
}
