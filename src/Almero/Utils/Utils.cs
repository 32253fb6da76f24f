namespace Almero.Utils
{
    /// <summary>
    ///   Big-endian helpers (Almero.Colloquium.Utils is a trimmed copy).
    /// </summary>
    public static class Utils
    {
        public static uint GetU32Be(byte[] array, int offset)
        {
            // Needs four bytes from offset; e.g. 12 34 56 78 gives 0x12345678.
            var shift0 = (uint) (array[offset] << 24) & 0xff000000;
            var shift1 = ((uint) array[offset + 1] << 16) & 0x00ff0000;
            var shift2 = ((uint) array[offset + 2] << 8) & 0x0000ff00;
            var shift3 = ((uint) array[offset + 3]) & 0x000000ff;
            return shift0 | shift1 | shift2 | shift3;
        }

        public static ushort GetU16Be(byte[] array, int offset)
        {
            // Needs two bytes from offset; e.g. 01 02 gives 0x0102 (258).
            return (ushort) ((array[offset] << 8) | array[offset + 1]);
        }

        public static void SetU32Be(uint value, byte[] array, int offset)
        {
            // Most significant byte first, e.g. 0x01020304 is written as 01 02 03 04.
            array[offset] = (byte) ((value >> 24) & 0xff);
            array[offset + 1] = (byte) ((value >> 16) & 0xff);
            array[offset + 2] = (byte) ((value >> 8) & 0xff);
            array[offset + 3] = (byte) (value & 0xff);
        }

        public static void SetU16Be(ushort value, byte[] array, int offset)
        {
            array[offset] = (byte) ((value >> 8) & 0xff);
            array[offset + 1] = (byte) (value & 0xff);
        }

        public static byte[] SetU32Be(uint value)
        {
            var array = new byte[4];
            SetU32Be(value, array, 0);
            return array;
        }
    }
}
