/*
 * Wraps one manufacturer byte and names it through a fixed lookup table; ToString gives the name,
 * or the byte as two uppercase hex digits when the table lacks it, and IsDefined tells which case
 * applies.
 */
using System.Collections.Generic;

namespace Almero.DSRC.Interface
{
    /// <summary>
    /// Tachograph manufacturer code; the names are those of the vehicle unit makers in the ERCA list.
    /// </summary>
    public class ManufacturerCode
    {
        /// <summary>
        /// Two different codes may carry the same name, so a name does not map back to a single
        /// byte.
        /// </summary>
        private static readonly Dictionary<byte, string> Names = new Dictionary<byte, string>
        {
            { 0x81, "Motometer GmbH" },
            { 0x82, "Continental Automotive GmbH" },
            { 0x83, "Actia S.A." },
            { 0x84, "Stoneridge Electronics Ltd" },
            { 0x85, "Gemalto" },
            { 0x86, "OKB Efir" },
            { 0x88, "ASELSAN" },
            { 0x89, "TEXA S.p.A." },
            { 0xA1, "Continental Automotive GmbH" },
            { 0xA2, "Stoneridge Electronics AB" },
        };

        public byte Value { get; private set; }

        public bool IsDefined
        {
            get { return Names.ContainsKey(Value); }
        }

        public ManufacturerCode(byte value)
        {
            Value = value;
        }

        public override string ToString()
        {
            string name;
            // For example 0x87 is not in the table and prints as "87".
            return Names.TryGetValue(Value, out name) ? name : Value.ToString("X2");
        }
    }
}
