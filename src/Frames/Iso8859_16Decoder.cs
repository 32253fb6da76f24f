using System.Collections.Generic;


namespace Frames
{
    internal static class Iso8859_16Decoder
    {
        /// <summary>
        /// Entry i is the character for byte 0xA0 + i. The 96 entries cover 0xA0 to 0xFF, so every
        /// byte value stays in range.
        /// </summary>
        private static char[] upperHalf = new char[]
        {
            '\u00A0', // [0xA0]
            'Ą', // [0xA1]
            'ą', // [0xA2]
            'Ł', // [0xA3]
            '€', // [0xA4]
            '„', // [0xA5]
            'Š', // [0xA6]
            '§', // [0xA7]
            'š', // [0xA8]
            '©', // [0xA9]
            'Ș', // [0xAA]
            '«', // [0xAB]
            'Ź', // [0xAC]
            '\u00AD', // [0xAD]
            'ź', // [0xAE]
            'Ż', // [0xAF]
            '°', // [0xB0]
            '±', // [0xB1]
            'Č', // [0xB2]
            'ł', // [0xB3]
            'Ž', // [0xB4]
            '”', // [0xB5]
            '¶', // [0xB6]
            '·', // [0xB7]
            'ž', // [0xB8]
            'č', // [0xB9]
            'ș', // [0xBA]
            '»', // [0xBB]
            'Œ', // [0xBC]
            'œ', // [0xBD]
            'Ÿ', // [0xBE]
            'ż', // [0xBF]
            'À', // [0xC0]
            'Á', // [0xC1]
            'Â', // [0xC2]
            'Ă', // [0xC3]
            'Ä', // [0xC4]
            'Ć', // [0xC5]
            'Æ', // [0xC6]
            'Ç', // [0xC7]
            'È', // [0xC8]
            'É', // [0xC9]
            'Ê', // [0xCA]
            'Ë', // [0xCB]
            'Ì', // [0xCC]
            'Í', // [0xCD]
            'Î', // [0xCE]
            'Ï', // [0xCF]
            'Đ', // [0xD0]
            'Ń', // [0xD1]
            'Ò', // [0xD2]
            'Ó', // [0xD3]
            'Ô', // [0xD4]
            'Ő', // [0xD5]
            'Ö', // [0xD6]
            'Ś', // [0xD7]
            'Ű', // [0xD8]
            'Ù', // [0xD9]
            'Ú', // [0xDA]
            'Û', // [0xDB]
            'Ü', // [0xDC]
            'Ę', // [0xDD]
            'Ț', // [0xDE]
            'ß', // [0xDF]
            'à', // [0xE0]
            'á', // [0xE1]
            'â', // [0xE2]
            'ă', // [0xE3]
            'ä', // [0xE4]
            'ć', // [0xE5]
            'æ', // [0xE6]
            'ç', // [0xE7]
            'è', // [0xE8]
            'é', // [0xE9]
            'ê', // [0xEA]
            'ë', // [0xEB]
            'ì', // [0xEC]
            'í', // [0xED]
            'î', // [0xEE]
            'ï', // [0xEF]
            'đ', // [0xF0]
            'ń', // [0xF1]
            'ò', // [0xF2]
            'ó', // [0xF3]
            'ô', // [0xF4]
            'ő', // [0xF5]
            'ö', // [0xF6]
            'ś', // [0xF7]
            'ű', // [0xF8]
            'ù', // [0xF9]
            'ú', // [0xFA]
            'û', // [0xFB]
            'ü', // [0xFC]
            'ę', // [0xFD]
            'ț', // [0xFE]
            'ÿ', // [0xFF]
        };

        /// <summary>
        /// Decodes the whole array.
        /// </summary>
        public static string Decode(byte[] bytes) { return DecodeRange(bytes, bytes.Length, 0); }

        /// <summary>
        /// Note that end comes before start in the parameters; end is exclusive.
        /// </summary>
        public static string DecodeRange(byte[] bytes, int end, int start)
        {
            var chars = new List<char>();

            for (var i = start; i < end; i++)
            {
                var subChar = bytes[i];
                // Bytes below 0xA0 become the character with the same code, including 0x80 to
                // 0x9F.
                if (subChar < 0xA0) chars.Add((char)subChar);
                else chars.Add(upperHalf[subChar - 0xA0]);
            }

            return new string(chars.ToArray());

        }
    }
}
