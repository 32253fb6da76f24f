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

        public static implicit operator byte[](ApduBuffer applet)
        {
            return applet.GetBytes();
        }

        protected ApduBuffer()
        {
        }
    }

    internal class LeByteApdu : ApduBuffer
    {
        private static readonly byte[] PRE_APDU = new byte[] { 0x00, 0xC0, 0x00, 0x00 };

        public LeByteApdu(byte length)
        {
            int pre = PRE_APDU.Length;
            SetBytes(new byte[pre + 1]);

            PRE_APDU.CopyTo(GetBytes(), 0);
            GetBytes()[pre] = length;
        }
    }

    internal class LongDataApdu : ApduBuffer
    {
        private static readonly byte[] PRE_APDU = new byte[] { 0x80, 0x2A, 0x80, 0xB0 };

        public LongDataApdu(byte[] applet)
        {
            int pre = PRE_APDU.Length;
            SetBytes(new byte[pre + applet.Length + 1]);

            PRE_APDU.CopyTo(GetBytes(), 0);
            GetBytes()[pre] = (byte)applet.Length;

            applet.CopyTo(GetBytes(), pre + 1);
        }
    }

    internal class TripleByteApdu : ApduBuffer
    {
        private static readonly byte[] PRE_APDU = new byte[] { 0x00, 0xB0 };

        public TripleByteApdu(byte cla, byte cmd, byte p)
        {
            int pre = PRE_APDU.Length;
            SetBytes(new byte[pre + 3]);

            PRE_APDU.CopyTo(GetBytes(), 0);
            GetBytes()[pre] = (byte)(0x80 | cla);
            GetBytes()[pre + 1] = cmd;
            GetBytes()[pre + 2] = p;
        }
    }

    internal class PrefixedDataApdu : ApduBuffer
    {
        private static readonly byte[] PRE_APDU = new byte[]
        {
            0x00, 0xA4, 0x04, 0x0C
        };

        public PrefixedDataApdu(byte length, byte[] applet)
        {
            int pre = PRE_APDU.Length;
            SetBytes(new byte[pre + length + 1]);

            PRE_APDU.CopyTo(GetBytes(), 0);
            GetBytes()[pre] = length;
            applet.CopyTo(GetBytes(), pre + 1);
        }
    }
}
