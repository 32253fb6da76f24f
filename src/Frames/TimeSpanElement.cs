/*
 * Reads a four-byte big-endian timestamp for element Id 20 and stores its absolute distance from a
 * reference time, which is UtcNow by default. Manipulation is reported for a timestamp equal to
 * the epoch, or when that distance exceeds the maximum age, which is ten minutes unless given.
 */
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
        private readonly TimeSpan _age;
        private readonly TimeSpan _maxAge;

        public override int Id
        {
            get { return 20; }
        }

        public TimeSpanElement (IEnumerable<byte> data, UnixTime reference, TimeSpan maxAge)
        {
            var tmp = data.Take(4).ToArray();
            var processed = Almero.Utils.Utils.GetU32Be(tmp, 0);
            _timestamp = new UnixTime(processed);
            _maxAge = maxAge;
            // Duration makes the age positive either way, so a timestamp 15 minutes in the future
            // counts the same as one 15 minutes old. The age is fixed here and does not grow as
            // time passes.
            _age = (reference.Subtract(_timestamp)).Duration();
        }

        /// <summary>
        /// Here maxAge is a number of seconds; 600 equals the ten-minute default.
        /// </summary>
        public TimeSpanElement(IEnumerable<byte> data, UnixTime reference, uint maxAge)
            : this(data, reference, TimeSpan.FromSeconds(maxAge))
        {
        }

        public TimeSpanElement(IEnumerable<byte> data) : this(data, UnixTime.UtcNow, TimeSpan.FromMinutes(10))
        {
        }

        public TimeSpanElement(IEnumerable<byte> data, TimeSpan maxAge)
            : this(data, UnixTime.UtcNow, maxAge)
        {
        }

        protected override bool AlmeroManipulationOccured
        {
            get 
            { 
                // Example with the ten-minute default: an age of 9 minutes passes and an age of 11
                // minutes is flagged.
                return (_timestamp == UnixTime.EPOCH) 
                    || (_age > _maxAge);
            }
        }
        
        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
