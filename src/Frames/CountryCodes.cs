/*
 * Turns a hex-encoded 16-bit country field into a country string, with the decoding chosen by
 * manufacturer code: two letters from 5-bit indices, two ASCII bytes, or a nation code looked up
 * from the top 10 bits. DecodeCountry wraps every path and returns UnknownCountry on any
 * exception, which IsUnknownCountry tests for.
 */
using System; using System.Text; using globalization = System.Globalization;

using Almero.Utils; using Almero.Utils.Countries;
using Strings;

namespace Frames
{
    internal static class CountryCodes
    {
        internal static readonly string UnknownCountry = StringTable.GetString15();

        /// <summary>
        /// Mask 0xFFC0 and shift 6 keep bits 6 to 15, a number from 0 to 1023; for example, 0x1140
        /// gives 69.
        /// </summary>
        public static string GetNationCode(string countryCode) { return CountryMapper.GetNationCode2DFromISO((ParseCountryValue(countryCode) & 0xFFC0) >> 6); }

        public static string DecodeCountryLetters(int value)
        {
            // Bits 11 to 15 and bits 6 to 10 each form an index from 0 to 31, always within the
            // 32-entry table; the low 6 bits are ignored.
            var subCharacter1 = CountryAlphabet[(value & 0xF800) >> 11];
            var subCharacter2 = CountryAlphabet[(value & 0x07C0) >> 6];

            return new string(new char[] { subCharacter1, subCharacter2 });
        }

        public static string DecodeAsciiPair(int value)
        {
            var subCharacter1 = (byte)((value & 0xFF00) >> 8);
            var subCharacter2 = (byte)(value & 0xFF);

            return Encoding.ASCII.GetString(new byte[] { subCharacter1, subCharacter2 });
        }

        public static int ParseCountryValue(string countryCode) { return Utils.GetU16Be(Hex.ToBytes(countryCode, 0, 4), 0) & 0xFFFF; }

        public static string DecodeCountry(string countryCode, int manufacturerCode)
        {
            try
            {
                int n = ParseCountryValue(countryCode);

                if (manufacturerCode == 161) return DecodeCountryLetters(n);
                // Three fixed values have their own strings; otherwise a failed nation-code lookup
                // falls back to letter decoding instead of UnknownCountry.
                if (manufacturerCode == 162) try
                    {
                        if (n == 0x8400) return StringTable.GetString12();
                        if (n == 0x4B00) return StringTable.GetString13();
                        if (n == 0x5700) return StringTable.GetString14();

                        return GetNationCode(countryCode);
                    }
                    catch (Exception) { return DecodeCountryLetters(n); }
                if ((manufacturerCode == 255) || (manufacturerCode == 83)) return DecodeAsciiPair(n);

                return GetNationCode(countryCode);
            }
            catch (Exception) { return UnknownCountry; }
        }

        public static bool IsUnknownCountry(string countryCode, int manufacturerCode) { return DecodeCountry(countryCode, manufacturerCode) == UnknownCountry; }

        public static char[] CountryAlphabet = new char[]
        {
            ' ', 'T', '\r', 'O', ' ', 'H', 'N', 'M', '\n', 'L',
            'R', 'G', 'I', 'P', 'C', 'V', 'E', 'Z', 'D', 'B',
            'S', 'Y', 'F', 'X', 'A', 'W', 'J', ' ', 'U', 'Q',
            'K', ' '
        };
    }
}
