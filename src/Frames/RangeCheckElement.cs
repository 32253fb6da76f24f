/*
 * Holds one byte together with an upper bound supplied by the caller, for element Id 18.
 * Manipulation is reported when the byte is zero or above the bound. Example with maximum 10: 0
 * and 11 are flagged, and 1 through 10 pass.
 */
using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.RTM;

namespace Frames
{
    internal sealed class RangeCheckElement : IElement
    {
        private readonly byte _maximum;
        private readonly byte _value;

        public override object Value
        {
            get { return _value; }
        }

        /// <summary>
        /// With a maximum of 0, every value is flagged.
        /// </summary>
        public RangeCheckElement(byte value, byte maximum)
        {
            _value = value;
            _maximum = maximum;
        }

        /// <summary>
        /// Only the first byte is checked; an empty sequence throws.
        /// </summary>
        public RangeCheckElement(IEnumerable<byte> data, byte maximum) : this(data.First(), maximum)
        {
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        protected override bool AlmeroManipulationOccured
        {
            get
            {
                return _value == 0 || _value > _maximum;
            }
        }

        public override int Id
        {
            get { return 18; }
        }
    }
}
