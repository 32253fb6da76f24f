/*
 * Wraps one byte as a boolean element with Id 2. Any non-zero byte becomes true, and that true
 * value is what AlmeroManipulationOccured reports. InLast10Days is fixed at true.
 */
using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace DrivingRecords
{
    internal class BoolCodeElement : IElement
    {
        public override object Value
        {
            get { return _value; }
        }

        private readonly bool _value;
        public BoolCodeElement(byte value)
        {
            _value = value != 0;
        }

        /// <summary>
        /// Only the first byte is read; later bytes are ignored and an empty sequence throws.
        /// </summary>
        public BoolCodeElement(IEnumerable<byte> data) : this(data.First())
        {
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public override bool InLast10Days
        {
            get { return true; }
        }

        protected override bool AlmeroManipulationOccured
        {
            get
            {
                return _value;
            }
        }

        public override int Id
        {
            get { return 2; }
        }
    }
}
