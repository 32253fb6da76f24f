using System; using System.Text; using globalization = System.Globalization;

using Almero.Utils; using Almero.Utils.Countries;
using Strings;

namespace Frames
{
    internal static class CountryCodes
    {
        internal static readonly string UnknownCountry = StringTable.GetString15();

        public static string GetNationCode(string b) { return CountryMapper.GetNationCode2DFromISO((ParseCountryValue(b) & 0xFFC0) >> 6); }

        public static string DecodeCountryLetters(int b)
        {
            var subCharacter1 = CountryAlphabet[(b & 0xF800) >> 11];
            var subCharacter2 = CountryAlphabet[(b & 0x07C0) >> 6];

            return new string(new char[] { subCharacter1, subCharacter2 });
        }

        public static string DecodeAsciiPair(int b)
        {
            var subCharacter1 = (byte)((b & 0xFF00 & b) >> 8);
            var subCharacter2 = (byte)(b & 0xFF);

            return Encoding.ASCII.GetString(new byte[] { subCharacter1, subCharacter2 });
        }

        public static int ParseCountryValue(string b) { return Utils.GetU16Be(Hex.ToBytes(b, 0, 4), 0) & 0xFFFF; }

        public static string DecodeCountry(string b, int c)
        {
            try
            {
                int n = ParseCountryValue(b);

                if (c == 161) return DecodeCountryLetters(n);
                if (c == 162) try
                    {
                        if (n == 0x8400) return StringTable.GetString12();
                        if (n == 0x4B00) return StringTable.GetString13();
                        if (n == 0x5700) return StringTable.GetString14();

                        return GetNationCode(b);
                    }
                    catch (Exception) { return DecodeCountryLetters(n); }
                if ((c == 255) || (c == 83)) return DecodeAsciiPair(n);

                return GetNationCode(b);
            }
            catch (Exception) { return UnknownCountry; }
        }

        public static bool IsUnknownCountry(string b, int c) { return DecodeCountry(b, c) == UnknownCountry; }

        public static char[] CountryAlphabet = new char[]
        {
            ' ', 'T', '\r', 'O', ' ', 'H', 'N', 'M', '\n', 'L',
            'R', 'G', 'I', 'P', 'C', 'V', 'E', 'Z', 'D', 'B',
            'S', 'Y', 'F', 'X', 'A', 'W', 'J', ' ', 'U', 'Q',
            'K', ' '
        };
    }
}
