/*
 * Builds a seven-byte command: a fixed four-byte header, a data length of 2 at index 4, and the
 * file number written by SetU16Be starting at index 5.
 */
using System;

using Almero.Utils;

namespace Almero.Internal
{
    class SelectFileCommand : ApduBuffer
    {
        private static readonly Byte[] header = new Byte[4] { 0x00, 0xA4, 0x02, 0x0C };
        public SelectFileCommand(UInt16 fileNumber)
        {
            Byte[] apdu = new Byte[7];
            Array.Copy(header, apdu, header.Length);
            apdu[4] = 2;
            Almero.Utils.Utils.SetU16Be(fileNumber, apdu, 5);
            SetBytes(apdu);
        }
    }
}
