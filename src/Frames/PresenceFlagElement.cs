/*
 * Boolean element with Id 3, built from one byte. A non-zero byte is true and is reported as
 * manipulation. The base InLast10Days and IsPresent are kept.
 */
using Almero.Utils.Time;
using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace Frames
{
    internal class PresenceFlagElement : IElement
    {
        public override object Value
        {
            get { return _value; }
        }

        private readonly bool _value;
        public PresenceFlagElement(byte value)
        {
            _value = value != 0;
        }

        /// <summary>
        /// Any bytes after the first are ignored.
        /// </summary>
        public PresenceFlagElement(IEnumerable<byte> data) : this(data.First())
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
            get { return 3; }
        }
    }
}
