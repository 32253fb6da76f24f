using System;
using System.Text;

using Frames;
using Strings;

namespace Almero.Internal
{
    /// <summary>Text encoding of a tachograph card name by its code-page byte (the ISO/IEC 8859 part, see CodePageMapper).</summary>
    internal class Encodings
    {
        /// <summary>
        /// Built during type initialisation, so a failure here makes every use of Encodings throw
        /// TypeInitializationException.
        /// </summary>
        public static readonly Encodings Default = new Encodings((Byte)CodePageMapper.Iso8859_1.Value);

        private readonly Encoding mEncoding;

        public Encodings(Byte codePage)
        {
            // Unknown code-page bytes are rejected here, before the lookup through
            // GetCodePageOrAscii.
            if (!CodePageMapper.ContainsCodePage(codePage))
            {
                throw new ArgumentException(String.Format(StringTable.GetString0(), codePage));
            }
            mEncoding = Encoding.GetEncoding(CodePageMapper.GetCodePageOrAscii(codePage));
        }

        public String GetString(Byte[] bytes, Int32 index, Int32 count)
        {
            // index and count must lie within bytes.
            return mEncoding.GetString(bytes, index, count);
        }
    }
}
