/*
 * Keeps one raw byte as the Value of element Id 11 and reports manipulation for any non-zero byte:
 * 0 gives false and 7 gives true. InLast10Days is fixed at true. IsPresent is not overridden here,
 * unlike in ByteFlagElement.
 */
using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace DrivingRecords
{
    internal sealed class ByteValueElement : IElement
    {
        public override object Value
        {
            get { return _value; }
        }

        private readonly byte _value;
        public ByteValueElement(byte value)
        {
            _value = value;
        }

        /// <summary>
        /// Any bytes after the first are ignored.
        /// </summary>
        public ByteValueElement(IEnumerable<byte> data) : this(data.First())
        {
        }

        public override bool InLast10Days
        {
            get { return true; }
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        protected override bool AlmeroManipulationOccured
        {
            get
            {
                return _value != 0;
            }
        }

        public override int Id
        {
            get { return 11; }
        }
    }
}
