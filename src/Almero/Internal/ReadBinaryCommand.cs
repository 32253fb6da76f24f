using System;

namespace Almero.Internal
{
    class ReadBinaryCommand : ApduBuffer
    {
        public ReadBinaryCommand(UInt16 p2, Byte length)
        {
            SetBytes(new Byte[] { 0x00, 0xB0, (Byte)(p2 >> 8 & 0xFF), (Byte)(p2 & 0xFF), length });
        }

    }
}
