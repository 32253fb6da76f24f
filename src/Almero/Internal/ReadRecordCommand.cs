/*
 * Builds a command whose size depends on the file identifier. Ids above 255 take two bytes,
 * smaller ids take one, and a requested-length byte ends the command.
 */
using System;

namespace Almero.Internal
{
    class ReadRecordCommand: ApduBuffer
    {
        public ReadRecordCommand(UInt16 fid, Byte length)
        {
            // Example: fid 0x0105 gives 10 bytes, with byte 4 = 4, byte 6 = 2, bytes 7–8 = 0x01
            // 0x05 and byte 9 = length; fid 0x20 gives 9 bytes, with byte 6 = 1, byte 7 = 0x20 and
            // byte 8 = length.
            Boolean isTwoByteFileID = fid > 255;
            Int32 numBytesFileIDLength = fid > 255 ? 2 : 1;
            SetBytes(new Byte[8 + numBytesFileIDLength]);
            GetBytes()[0] = 0x00;
            GetBytes()[1] = 0xB1;
            GetBytes()[2] = 0x00;
            GetBytes()[3] = 0x00;
            GetBytes()[4] = (Byte)(2 + numBytesFileIDLength);
            GetBytes()[5] = 0x54;
            GetBytes()[6] = (Byte)numBytesFileIDLength;
            if (isTwoByteFileID == true)
            {
                GetBytes()[7] = (Byte)(fid >> 8 & 0xFF);
            }
            GetBytes()[6 + numBytesFileIDLength] = (Byte)fid;
            GetBytes()[7 + numBytesFileIDLength] = length;

        }
    }
}
