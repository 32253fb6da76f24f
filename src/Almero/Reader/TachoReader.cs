using System;
using System.Linq;

using Almero.Internal;
using Almero.Reader.Cards;

namespace Almero.Reader
{
    /// <summary>The tachograph card in a reader: application and card identification, PROCESS DSRC MESSAGE.</summary>
    public class TachoReader : IDisposable
    {
        private static readonly Byte[] TACHOGRAPH_G2_AID = new Byte[] { 0xFF, 0x53, 0x4D, 0x52, 0x44, 0x54 };
        private const UInt16 EF_APPLICATION_IDENTIFICATION = 0x0501;
        private const UInt16 EF_IDENTIFICATION = 0x0520;
        private const Byte APPLICATION_IDENTIFICATION_SIZE = 5;
        private const Byte IDENTIFICATION_SIZE = 211;

        public TachoReader(IReader reader)
        {
            // The reader is owned from here on: Dispose disposes it.
            Reader = reader;
        }

        public IReader Reader { get; private set; }

        public Protocol Protocol { get; private set; } = Protocol.T1;

        public bool IsInitialized => Reader.IsInitialized;

        /// <summary>Connects to the card with the protocol and selects the tachograph application.</summary>
        public void Init(Protocol protocol)
        {
            Protocol = protocol;
            // The protocol is set before Init so the connection is made with it.
            Reader.SetProtocol(protocol);
            Reader.Init();
            try
            {
                Send(new SelectApplicationCommand((Byte)TACHOGRAPH_G2_AID.Length, TACHOGRAPH_G2_AID));
            }
            catch (SmartCardException exception) when (exception.CardStatus == ApduResponse.FILE_NOT_FOUND)
            {
                throw new NoSecondGenerationCardException();
            }
        }

        public ApplicationIdentification GetAppId()
        {
            var appId = new ApplicationIdentification(ReadFile(EF_APPLICATION_IDENTIFICATION, APPLICATION_IDENTIFICATION_SIZE), 0);
            // cardStructureVersion 00 xx: a first generation card
            if (appId.CardStructureVersion.Major == 0)
            {
                throw new NoSecondGenerationCardException();
            }
            return appId;
        }

        public CardIdentification GetCardId()
        {
            return new CardIdentificationBuilder(ReadFile(EF_IDENTIFICATION, IDENTIFICATION_SIZE), 0).Build();
        }

        /// <returns>The card's answer to PROCESS DSRC MESSAGE: the plaintext of the request.</returns>
        public Byte[] ProcessDSRC(Byte[] request)
        {
            return Send(new ProcessDsrcMessageCommand(request));
        }

        private Byte[] ReadFile(UInt16 fileId, Byte length)
        {
            // READ BINARY reads the currently selected file, so the select must come first;
            // reading starts at offset 0 and asks for exactly length bytes.
            Send(new SelectFileCommand(fileId));
            return Send(new ReadBinaryCommand(0, length));
        }

        private Byte[] Send(Byte[] apdu)
        {
            Byte[] response = Reader.SendDataToCard(apdu);
            // The last two bytes are the status word, read big-endian; a response shorter than two
            // bytes throws here.
            var status = (ApduResponse)Almero.Utils.Utils.GetU16Be(response, response.Length - 2);
            if (!status.IsSuccess(out int length))
            {
                throw new SmartCardException(status);
            }
            // A non-negative length from IsSuccess makes the data be fetched with GET RESPONSE,
            // and that reply, checked the same way, is returned instead.
            if (length >= 0)
            {
                return Send(new GetResponseCommand((Byte)length));
            }
            return response.Take(response.Length - 2).ToArray();
        }

        public void Dispose()
        {
            Reader.Dispose();
        }
    }
}
