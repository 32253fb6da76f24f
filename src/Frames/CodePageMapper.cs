/*
 * Maps small code-page identifiers (1, 2, 3, 5, 7, 9, 13, 15, 16, 80, 85) to .NET Encoding
 * code-page numbers. Lookups search the keys of CodePageNumbers by their Value, then index the
 * dictionary with the CodePage found; since CodePage does not override equality, that indexing
 * works only with the very key instances declared here, which FindCodePage returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Almero.DSRC.NCore.RTM;
using Strings;

namespace Frames
{
    internal static class CodePageMapper
    {
        public static readonly CodePage Iso8859_1 = new CodePage(StringTable.GetString1(), 1);
        public static readonly CodePage Iso8859_2 = new CodePage(StringTable.GetString2(), 2);
        public static readonly CodePage Iso8859_3 = new CodePage(StringTable.GetString3(), 3);
        public static readonly CodePage Iso8859_5 = new CodePage(StringTable.GetString4(), 5);
        public static readonly CodePage Iso8859_7 = new CodePage(StringTable.GetString5(), 7);
        public static readonly CodePage Iso8859_9 = new CodePage(StringTable.GetString6(), 9);
        public static readonly CodePage Iso8859_13 = new CodePage(StringTable.GetString7(), 13);
        public static readonly CodePage Iso8859_15 = new CodePage(StringTable.GetString8(), 15);
        public static readonly CodePage Iso8859_16 = new CodePage(StringTable.GetString9(), 16);
        public static readonly CodePage Koi8R = new CodePage(StringTable.GetString10(), 80);
        public static readonly CodePage Koi8U = new CodePage(StringTable.GetString11(), 85);

        /// <summary>
        /// Values are .NET code-page numbers, checked against Encoding.GetEncodings in
        /// GetCodePageOrDefault; identifier 16 maps to -1, which no listed encoding has.
        /// </summary>
        private static readonly IDictionary<CodePage, int> CodePageNumbers = new Dictionary<CodePage, int>()
        {
            { Iso8859_1, 28591 },
            { Iso8859_2, 28592 },
            { Iso8859_3, 28593 },
            { Iso8859_5, 28595 },
            { Iso8859_7, 28597 },
            { Iso8859_9, 28599 },
            { Iso8859_13, 28603 },
            { Iso8859_15, 28605 },
            { Iso8859_16, -1 },
            { Koi8R, 20866 },
            { Koi8U, 21866 },
        };

        public static CodePage FindCodePage(int value)
        {
            // Unknown identifiers yield CodePage.Invalid rather than null; for example, 4 finds no
            // key.
            return CodePageNumbers.Keys.FirstOrDefault(d => d.Value == value) ?? CodePage.Invalid;
        }

        public static bool ContainsCodePage(int value)
        {
            return CodePageNumbers.Keys.Any(d => d.Value == value);
        }

        public static int GetFirstCodePageValue(int value)
        {
            // First throws InvalidOperationException when no key has this value.
            return CodePageNumbers.Keys.First(d => d.Value == value).Value;
        }

        /// <returns><see cref="System.Text.Encoding.CodePage"/></returns>
        public static int GetCodePageOrAscii(int value)
        {
            var identifier = FindCodePage(value);
            // Example: 2 gives 28592, while 4 has no entry and falls back to the ASCII encoding's
            // code page.
            return (identifier != null && identifier.IsValid) ? CodePageNumbers[identifier]
                                                              : System.Text.Encoding.ASCII.CodePage;
        }

        /// <returns><see cref="System.Text.Encoding.CodePage"/></returns>
        public static int GetCodePageOrDefault(int value, int defaultCodePage)
        {
            var supportedCodePages = System.Text.Encoding.GetEncodings().Select(e => e.CodePage);

            // Unlike GetCodePageOrAscii, an unknown identifier throws ArgumentException here
            // instead of falling back.
            if (!ContainsCodePage(value)) throw new ArgumentException(string.Format(StringTable.GetString0(), value));

            var identifier = FindCodePage(value);

            // A known identifier whose number the runtime does not list as an installed encoding,
            // such as 16 with -1, returns defaultCodePage.
            if (identifier != null && identifier.IsValid && supportedCodePages.Contains(CodePageNumbers[identifier])) return CodePageNumbers[identifier];

            return defaultCodePage;
        }
    }
}
