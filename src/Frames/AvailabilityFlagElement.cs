/*
 * Boolean element with Id 6, built from one byte. Any non-zero byte is true and is reported as
 * manipulation, and InLast10Days is fixed at true.
 */
using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace Frames
{
    internal sealed class AvailabilityFlagElement : IElement
    {
        public override object Value
        {
            get { return _value; }
        }

        private readonly bool _value;
        public AvailabilityFlagElement(byte value)
        {
            _value = value != 0;
        }

        /// <summary>
        /// Reads the first byte only; an empty sequence makes First throw.
        /// </summary>
        public AvailabilityFlagElement(IEnumerable<byte> data) : this(data.First())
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
                return _value;
            }
        }

        public override int Id
        {
            get { return 6; }
        }        
    }
}
