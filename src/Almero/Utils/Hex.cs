using System;
using System.Text;

namespace Almero.Utils
{
    /// <summary>
    ///   Bytes to and from hexadecimal text (two digits per byte, no separators).
    /// </summary>
    public static class Hex
    {
        public static string ToString(byte[] data)
        {
            var builder = new StringBuilder(data.Length * 2);
            foreach (var b in data)
            {
                // X2 gives two uppercase digits per byte, e.g. 10 becomes 0A.
                builder.Append(b.ToString("X2"));
            }
            return builder.ToString();
        }

        public static byte[] ToBytes(string text)
        {
            return ToBytes(text, 0, text.Length);
        }

        public static byte[] ToBytes(string text, int start, int chars)
        {
            // An odd chars count drops the last character; a non-hex pair throws FormatException.
            var result = new byte[chars / 2];
            for (var i = 0; i < result.Length; i++)
            {
                result[i] = Convert.ToByte(text.Substring(start + 2 * i, 2), 16);
            }
            return result;
        }
    }
}
