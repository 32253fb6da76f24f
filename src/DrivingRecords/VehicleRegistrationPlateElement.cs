/*
 * Decodes a vehicle registration plate from a byte block made of two country-code bytes, one
 * code-page byte, then 13 bytes of plate text. The country bytes are formatted as hex and resolved
 * together with a manufacturer code. The text is decoded with either the dedicated ISO 8859-16
 * decoder or a system encoding, then trimmed. Manipulation is reported when the country is
 * unknown, the plate equals the empty-plate string, or the code page is invalid. Value is the
 * nation code and plate joined by a string-table separator.
 */
using Almero.Utils.Time;
using System.Collections.Generic;
using System.Linq;
using Almero.Utils;
using Almero.DSRC.NCore.RTM;
using Frames;
using Strings;
using Newtonsoft.Json;

namespace DrivingRecords
{
    internal sealed class VehicleRegistrationPlateElement : IElement, Almero.DSRC.NCore.RTM.Elements.IVehicleRegistrationPlate
    {
        private string _nationCode;
        private string _vrn;
        private CodePage _codePage;

        public string NationCode
        {
            get { return _nationCode; }
            private set { _nationCode = value; }
        }
        public string VRN
        {
            get { return _vrn; }
            private set { _vrn = value; }
        }
        public CodePage CodePage
        {
            get { return _codePage; }
            private set { _codePage = value; }
        }
        public override object Value
        {
            get { return ToString(); }
        }

        public override int Id
        {
            get { return 1; }
        }

        public VehicleRegistrationPlateElement(IEnumerable<byte> data, byte manufacturerCode)
        {
            // Layout: bytes 0 and 1 are the country, byte 2 is the code page, and bytes 3 to 15
            // are the text. ElementAt throws if the block has fewer than three bytes, while Skip
            // and Take accept shorter text.
            var country = data.Take(2).ToArray();
            int intCodePage = data.ElementAt(2);
            var ascii = data.Skip(3).Take(13).ToArray();

            var countryCode = Almero.Utils.Hex.ToString(country);
            NationCode = CountryCodes.DecodeCountry(countryCode, manufacturerCode);
            CodePage = CodePageMapper.FindCodePage(intCodePage);
            // ISO 8859-16 goes through its own decoder; every other code page goes through
            // System.Text.Encoding.
            if (intCodePage == (int)CodePageMapper.Iso8859_16)
            {
                VRN = Iso8859_16Decoder.Decode(ascii).Trim();
            }
            else
            {
                // The byte is mapped to a code page number before GetEncoding, which throws for
                // numbers the runtime does not support.
                intCodePage = CodePageMapper.GetCodePageOrAscii(intCodePage);
                VRN = System.Text.Encoding.GetEncoding(intCodePage).GetString(ascii).Trim();
            }
        }

        /// <summary>
        /// Arrays reuse the sequence constructor, so both paths decode the same way.
        /// </summary>
        public VehicleRegistrationPlateElement(byte[] data, byte manufacturerCode) : this(data.AsEnumerable(), manufacturerCode)
        {
        }

        private static readonly string EMPTY_VRN = StringTable.GetString97();

        protected override bool AlmeroManipulationOccured
        {
            get
            {
                // Any one of the three conditions is enough to flag the plate.
                return NationCode.Equals(CountryCodes.UnknownCountry) || VRN.Equals(EMPTY_VRN) || !CodePage.IsValid;
            }
        }

        public override string ToString()
        {
            // Value calls this method, so Value always holds the joined text rather than the
            // separate parts.
            return NationCode + StringTable.GetString40() + VRN;
        }
    }
}
