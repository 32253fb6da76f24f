/*
 * Decodes a four-byte big-endian timestamp into element Id 13. A non-zero value is reported as
 * manipulation. IsPresent forwards to ManipulationOccured from IElement instead of repeating the
 * check.
 */
using Almero.Utils.Time;
using System.Collections.Generic;
using System.Linq;
using Almero.Utils;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace DrivingRecords
{
    internal class UnixTimeStampElement : IElement
    {
        public override object Value
        {
            get { return _timestamp; }
        }
        
        private readonly UnixTime _timestamp;

        public UnixTimeStampElement(byte[] data)
        {
            var tmpVal = Almero.Utils.Utils.GetU32Be(data, 0);
            _timestamp = new UnixTime(tmpVal);
        }

        public UnixTimeStampElement(IEnumerable<byte> data)
        {
            var tmp = data.Take(4).ToArray();
            // Bytes after the fourth are ignored. For example, 00 00 00 00 gives zero, which
            // AlmeroManipulationOccured treats as no manipulation.
            var tmpVal = Almero.Utils.Utils.GetU32Be(tmp, 0);
            _timestamp = new UnixTime(tmpVal);
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        protected override bool AlmeroManipulationOccured
        {
            get
            {
                return (_timestamp.TotalSeconds != 0);
            }
        }

        public override bool IsPresent
        {
            // This reads the inherited ManipulationOccured, not AlmeroManipulationOccured
            // directly, so its result follows whatever the base property builds on top of the
            // override.
            get { return ManipulationOccured; }
        }

        public override int Id
        {
            get { return 13; }
        }
    }
}
