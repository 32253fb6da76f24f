using Almero.Utils.Time;
using System.Collections.Generic;
using System.Linq;
using System;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace Frames
{
    internal class TimeSpanElement : IElement
    {
        public override object Value
        {
            get { return _timestamp; }
        }
        
        private readonly UnixTime _timestamp;
        private readonly TimeSpan _dni;
        private readonly TimeSpan _maxDni;

        public override int Id
        {
            get { return 20; }
        }

        public TimeSpanElement (IEnumerable<byte> b, UnixTime reference, TimeSpan maxAge)
        {
            var tmp = b.Take(4).ToArray();
            var processed = Almero.Utils.Utils.GetU32Be(tmp, 0);
            _timestamp = new UnixTime(processed);
            _maxDni = maxAge;
            _dni = (reference.Subtract(_timestamp)).Duration();
        }

        public TimeSpanElement(IEnumerable<byte> b, UnixTime reference, uint maxAge)
            : this(b, reference, TimeSpan.FromSeconds(maxAge))
        {
        }

        public TimeSpanElement(IEnumerable<byte> b) : this(b, UnixTime.UtcNow, TimeSpan.FromMinutes(10))
        {
        }

        public TimeSpanElement(IEnumerable<byte> b, TimeSpan maxAge)
            : this(b, UnixTime.UtcNow, maxAge)
        {
        }

        protected override bool AlmeroManipulationOccured
        {
            get 
            { 
                return (_timestamp == UnixTime.EPOCH) 
                    || (_dni > _maxDni);
            }
        }
        
        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
