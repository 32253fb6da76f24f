/*
 * Turns one byte into a boolean element with Id 4. A non-zero byte is true and is reported as
 * manipulation. This class keeps the base InLast10Days and IsPresent.
 */
using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace DrivingRecords
{
    internal class EnabledFlagElement : IElement
    {
        public override object Value
        {
            get { return _value; }
        }

        private readonly bool _value;
        public EnabledFlagElement(byte value)
        {
            _value = value != 0;
        }

        /// <summary>
        /// Only the first byte counts; an empty sequence makes First throw.
        /// </summary>
        public EnabledFlagElement(IEnumerable<byte> data) : this(data.First())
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
                return _value;
            }
        }
        public override int Id
        {
            get { return 4; }
        }
    }
}
