using System.Collections.Generic;
using System.Linq;

namespace Almero.Utils.Countries
{
    /// <summary>
    ///   A country as the tachograph codes it (NationNumeric), by its ISO 3166 numeric code and 2-letter code.
    /// </summary>
    public class Country
    {
        /// <summary>
        /// Stored as one byte, so codes run 0 to 255; the table uses 0x01 to 0x38.
        /// </summary>
        public byte NationNumeric { get; }
        public int IsoNumeric { get; }
        public string NationCode { get; }

        public Country(byte nationNumeric, int isoNumeric, string nationCode)
        {
            NationNumeric = nationNumeric;
            IsoNumeric = isoNumeric;
            NationCode = nationCode;
        }
    }

    /// <summary>
    ///   Tachograph NationNumeric and ISO 3166 numeric codes to 2-letter country codes.
    /// </summary>
    public static class CountryMapper
    {
        /// <summary>
        /// Both NationNumeric and IsoNumeric must stay unique: the dictionaries below are built
        /// with ToDictionary, which throws on a duplicate key, and that failure surfaces as a
        /// TypeInitializationException on the first use of CountryMapper.
        /// </summary>
        private static readonly Country[] Countries =
        {
            new Country(0x01, 40, "AT"), new Country(0x02, 8, "AL"), new Country(0x03, 20, "AD"),
            new Country(0x04, 51, "AM"), new Country(0x05, 31, "AZ"), new Country(0x06, 56, "BE"),
            new Country(0x07, 100, "BG"), new Country(0x08, 70, "BA"), new Country(0x09, 112, "BY"),
            new Country(0x0A, 756, "CH"), new Country(0x0B, 196, "CY"), new Country(0x0C, 203, "CZ"),
            new Country(0x0D, 276, "DE"), new Country(0x0E, 208, "DK"), new Country(0x0F, 724, "ES"),
            new Country(0x10, 233, "EE"), new Country(0x11, 250, "FR"), new Country(0x12, 246, "FI"),
            new Country(0x13, 438, "LI"), new Country(0x14, 234, "FO"), new Country(0x15, 826, "GB"),
            new Country(0x16, 268, "GE"), new Country(0x17, 300, "GR"), new Country(0x18, 348, "HU"),
            new Country(0x19, 191, "HR"), new Country(0x1A, 380, "IT"), new Country(0x1B, 372, "IE"),
            new Country(0x1C, 352, "IS"), new Country(0x1D, 398, "KZ"), new Country(0x1E, 442, "LU"),
            new Country(0x1F, 440, "LT"), new Country(0x20, 428, "LV"), new Country(0x21, 470, "MT"),
            new Country(0x22, 492, "MC"), new Country(0x23, 498, "MD"), new Country(0x24, 807, "MK"),
            new Country(0x25, 578, "NO"), new Country(0x26, 528, "NL"), new Country(0x27, 620, "PT"),
            new Country(0x28, 616, "PL"), new Country(0x29, 642, "RO"), new Country(0x2A, 674, "SM"),
            new Country(0x2B, 643, "RU"), new Country(0x2C, 752, "SE"), new Country(0x2D, 703, "SK"),
            new Country(0x2E, 705, "SI"), new Country(0x2F, 795, "TM"), new Country(0x30, 792, "TR"),
            new Country(0x31, 804, "UA"), new Country(0x32, 336, "VA"), new Country(0x33, 891, "YU"),
            new Country(0x34, 499, "ME"), new Country(0x35, 688, "RS"), new Country(0x36, 860, "UZ"),
            new Country(0x37, 762, "TJ"), new Country(0x38, 417, "KG")
        };

        /// <summary>
        /// Built once at type initialization; afterwards lookups only read these dictionaries.
        /// </summary>
        private static readonly Dictionary<byte, Country> ByNationNumeric = Countries.ToDictionary(c => c.NationNumeric);

        private static readonly Dictionary<int, Country> ByIso = Countries.ToDictionary(c => c.IsoNumeric);

        /// <summary>Country of a tachograph NationNumeric code; throws KeyNotFoundException for codes without a country.</summary>
        public static Country GetFromAlphaNationCode(byte nationNumeric)
        {
            // Only codes in the table succeed, e.g. 0x0D gives DE; any other byte, including 0,
            // throws.
            return ByNationNumeric[nationNumeric];
        }

        /// <summary>2-letter code of an ISO 3166 numeric code; throws KeyNotFoundException for unknown codes.</summary>
        public static string GetNationCode2DFromISO(int isoNumeric)
        {
            // Example: 276 gives "DE".
            return ByIso[isoNumeric].NationCode;
        }
    }
}
