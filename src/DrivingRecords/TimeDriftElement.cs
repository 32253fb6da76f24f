/*
 * Reads a four-byte big-endian timestamp for element Id 19 and compares it with a reference time,
 * which is UtcNow unless a caller passes one. AlmeroManipulationOccured reports when the two are
 * more than 21 whole minutes apart, in either direction.
 */
using Almero.Utils.Time;
using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace DrivingRecords
{
    internal class TimeDriftElement : IElement
    {
        public override object Value
        {
            get { return _timestamp; }
        }
        
        private readonly UnixTime _timestamp;
        private readonly UnixTime _ref;
        private static readonly int MaxAgeInMinutes = 21;
       

        public TimeDriftElement(byte[] data, UnixTime reference)
        {
            var tmpVal = Almero.Utils.Utils.GetU32Be(data, 0);
            _timestamp = new UnixTime(tmpVal);
            _ref = reference;
        }

        public TimeDriftElement(IEnumerable<byte> data, UnixTime reference)
        {
            var tmp = data.Take(4).ToArray();
            var tmpVal = Almero.Utils.Utils.GetU32Be(tmp, 0);
            _timestamp = new UnixTime(tmpVal);
            _ref = reference;
        }

        /// <summary>
        /// The reference is captured at construction, so later checks compare against that moment,
        /// not against the time of the check.
        /// </summary>
        public TimeDriftElement(byte[] data) : this(data, UnixTime.UtcNow)
        {
            
        }

        public TimeDriftElement (IEnumerable<byte> data) : this(data, UnixTime.UtcNow)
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
                var difference = _ref.Subtract(_timestamp);
                // The cast truncates toward zero: 21 minutes 59 seconds gives 21 and passes, while
                // 22 minutes gives 22 and is flagged. A timestamp later than the reference gives a
                // negative difference, which the second test catches.
                int differenceInMinutes = (int)difference.TotalMinutes;
                return differenceInMinutes > MaxAgeInMinutes || differenceInMinutes < -MaxAgeInMinutes;
            }
        }

        public override int Id
        {
            get { return 19; }
        }
    }
}
