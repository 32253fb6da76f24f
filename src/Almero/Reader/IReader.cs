using System;

namespace Almero.Reader
{
    public delegate void ReaderEvent(IReader reader);

    public interface IReader : IDisposable
    {
        String Name { get; }
        bool IsInitialized { get; }
        object Sync { get; }

        event ReaderEvent SmartCardRemove;
        event ReaderEvent SmartCardInsert;

        bool GetCardPresence();
        void Init();
        Byte[] SendDataToCard(Byte[] data);
        void SetProtocol(Protocol protocol);
    }

    public enum Protocol
    {
        T0,
        T1
    }

    public enum ReaderType
    {
        ALPAR,
        PCSC
    }

    public enum ReaderTransactionStatus
    {
        CARD_ERROR,
        SCR_ERROR
    }

    public enum ApduResponse : ushort
    {
        SUCCESS = 0x9000,
        MASK_HIGH = 0xFF00,
        SUCCESS_WITH_RESPONSE = 0x6100,
        END_OF_FILE_REACHED = 0x6282,
        WRONG_LENGTH = 0x6700,
        CONDITIONS_OF_USE_NOT_SATISFIED = 0x6985,
        NO_CURRENT_EF = 0x6986,
        INCORRECT_DATA = 0x6A80,
        FILE_NOT_FOUND = 0x6A82,
        INCORRECT_P1_P2 = 0x6A86,
        WRONG_OFFSET = 0x6B00,
        INS_NOT_SUPPORTED = 0x6D00,
        CLA_NOT_SUPPORTED = 0x6E00
    }
}
