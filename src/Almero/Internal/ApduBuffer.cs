/*
 * Builds command APDUs as byte arrays. Each subclass constructor allocates an array of the exact
 * size, copies its fixed header to offset 0 and appends its parameter bytes. The base class stores
 * the result and hands it out through GetBytes or the implicit byte[] conversion.
 */
namespace Almero.Internal
{
    internal abstract class ApduBuffer
    {
        private byte[] apdu;

        public byte[] GetBytes()
        {
            return apdu;
        }

        protected void SetBytes(byte[] value)
        {
            apdu = value;
        }

        /// <summary>
        /// Returns the stored array itself, so any change made through the result also shows in the
        /// command.
        /// </summary>
        public static implicit operator byte[](ApduBuffer apdu)
        {
            return apdu.GetBytes();
        }

        protected ApduBuffer()
        {
        }
    }

    internal class GetResponseCommand : ApduBuffer
    {
        private static readonly byte[] PRE_APDU = new byte[] { 0x00, 0xC0, 0x00, 0x00 };

        public GetResponseCommand(byte length)
        {
            int pre = PRE_APDU.Length;
            // The array is the header plus one trailing length byte, five bytes in all.
            SetBytes(new byte[pre + 1]);

            PRE_APDU.CopyTo(GetBytes(), 0);
            GetBytes()[pre] = length;
        }
    }

    internal class ProcessDsrcMessageCommand : ApduBuffer
    {
        private static readonly byte[] PRE_APDU = new byte[] { 0x80, 0x2A, 0x80, 0xB0 };

        public ProcessDsrcMessageCommand(byte[] data)
        {
            int pre = PRE_APDU.Length;
            // The array is the header, one length byte, then the data, so a 3-byte payload gives 4
            // + 1 + 3 = 8 bytes.
            SetBytes(new byte[pre + data.Length + 1]);

            PRE_APDU.CopyTo(GetBytes(), 0);
            GetBytes()[pre] = (byte)data.Length;

            data.CopyTo(GetBytes(), pre + 1);
        }
    }

    internal class ReadBinarySfiCommand : ApduBuffer
    {
        private static readonly byte[] PRE_APDU = new byte[] { 0x00, 0xB0 };

        public ReadBinarySfiCommand(byte sfi, byte offset, byte length)
        {
            int pre = PRE_APDU.Length;
            SetBytes(new byte[pre + 3]);

            PRE_APDU.CopyTo(GetBytes(), 0);
            // Sets the top bit over sfi, so sfi 0x01 with offset 0 and length 0x10 yields the
            // header followed by 0x81, 0x00, 0x10.
            GetBytes()[pre] = (byte)(0x80 | sfi);
            GetBytes()[pre + 1] = offset;
            GetBytes()[pre + 2] = length;
        }
    }

    internal class SelectApplicationCommand : ApduBuffer
    {
        private static readonly byte[] PRE_APDU = new byte[]
        {
            0x00, 0xA4, 0x04, 0x0C
        };

        public SelectApplicationCommand(byte length, byte[] aid)
        {
            int pre = PRE_APDU.Length;
            // The size comes from length, not from aid.Length: an aid longer than length makes
            // CopyTo throw, and a shorter aid leaves trailing zero bytes.
            SetBytes(new byte[pre + length + 1]);

            PRE_APDU.CopyTo(GetBytes(), 0);
            GetBytes()[pre] = length;
            aid.CopyTo(GetBytes(), pre + 1);
        }
    }
}
