/*
 * Boolean element with Id 5, built from one byte. Any non-zero byte is true and is reported as
 * manipulation, and InLast10Days is fixed at true.
 */
using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace Frames
{
    internal class ServiceFlagElement : IElement
    {
        private readonly bool _value;

        public override object Value
        {
            get { return _value; }
        }

        public ServiceFlagElement(byte value)
        {
            _value = value != 0;
        }

        /// <summary>
        /// Uses the first byte alone; an empty sequence makes First throw.
        /// </summary>
        public ServiceFlagElement(IEnumerable<byte> data) : this(data.First())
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

        public override int Id
        {
            get { return 5; }
        }

        protected override bool AlmeroManipulationOccured
        {
            get
            {
                return _value;
            }
        }
    }
}
