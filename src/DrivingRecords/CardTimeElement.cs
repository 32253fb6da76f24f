/*
 * Decodes the first four bytes, read as a big-endian unsigned 32-bit number, into a UnixTime for
 * element Id 16. A zero value means the timestamp is absent: IsPresent returns false and
 * AlmeroManipulationOccured returns true, so the two are always opposites.
 */
using Almero.Utils.Time;
using System.Collections.Generic;
using System.Linq;
using Almero.Utils;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace DrivingRecords
{
    internal class CardTimeElement : IElement
    {
        public override object Value
        {
            get { return _timestamp; }
        }
        
        private readonly UnixTime _timestamp;

        public CardTimeElement(byte[] data)
        {
            var tmpVal = Almero.Utils.Utils.GetU32Be(data, 0);
            _timestamp = new UnixTime(tmpVal);
        }

        public CardTimeElement(IEnumerable<byte> data)
        {
            // Only the first four bytes are copied, so a longer record can be passed as is.
            // Example: 00 00 00 3C gives 60 seconds.
            var tmp = data.Take(4).ToArray();
            var tmpVal = Almero.Utils.Utils.GetU32Be(tmp, 0);
            _timestamp = new UnixTime(tmpVal);
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public override bool IsPresent
        {
            get
            {
                return (_timestamp.TotalSeconds != 0);
            }
        }

        protected override bool AlmeroManipulationOccured
        {
            get
            {
                return _timestamp.TotalSeconds == 0;
            }
        }

        public override int Id
        {
            get { return 16; }
        }
    }
}
