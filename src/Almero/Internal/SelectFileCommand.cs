using System;

using Almero.Utils;

namespace Almero.Internal
{
    class SelectFileCommand : ApduBuffer
    {
        private static readonly Byte[] fileMask = new Byte[4] { 0x00, 0xA4, 0x02, 0x0C };
        public SelectFileCommand(UInt16 fileNumber)
        {
            Byte[] tmp = new Byte[7];
            Array.Copy(fileMask, tmp, fileMask.Length);
            tmp[4] = 2;
            Almero.Utils.Utils.SetU16Be(fileNumber, tmp, 5);
            SetBytes(tmp);
        }
    }
}
