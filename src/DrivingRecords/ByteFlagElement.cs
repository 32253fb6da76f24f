/*
 * Keeps one raw byte as the Value of element Id 12. A non-zero byte both marks the element present
 * and reports manipulation, so the two properties always agree. InLast10Days is fixed at true.
 */
using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace DrivingRecords
{
    internal sealed class ByteFlagElement : IElement
    {
        public override object Value
        {
            get { return _value; }
        }

        private readonly byte _value;
        public ByteFlagElement(byte value)
        {
            _value = value;
        }

        /// <summary>
        /// Reads only the first byte; an empty sequence makes First throw.
        /// </summary>
        public ByteFlagElement(IEnumerable<byte> data) : this(data.First())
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
                return _value != 0;
            }
        }

        public override bool IsPresent
        {
            get
            {
                return _value != 0;
            }
        }

        public override int Id
        {
            get { return 12; }
        }
    }
}
