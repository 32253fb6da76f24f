using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace DrivingRecords
{
    internal sealed class StatusFlagElement : IElement
    {
        public override object Value
        {
            get { return _value; }
        }

        private readonly bool _value;

        public StatusFlagElement(byte b)
        {
            _value = b != 0;
        }

        public StatusFlagElement(IEnumerable<byte> b) : this(b.First())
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
            get { return 8; }
        }
    }
}
