/*
 * Builds a five-byte command: two fixed bytes, then the offset with its high byte first, then the
 * length.
 */
using System;

namespace Almero.Internal
{
    class ReadBinaryCommand : ApduBuffer
    {
        public ReadBinaryCommand(UInt16 offset, Byte length)
        {
            SetBytes(new Byte[] { 0x00, 0xB0, (Byte)(offset >> 8 & 0xFF), (Byte)(offset & 0xFF), length });
        }

    }
}
