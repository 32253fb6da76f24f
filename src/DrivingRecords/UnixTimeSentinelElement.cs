/*
 * Reads a four-byte big-endian timestamp for element Id 14 and compares its raw seconds with the
 * constant 255. Any other value counts as present and is also reported by
 * AlmeroManipulationOccured. Exactly 255 clears both.
 */
using Almero.Utils.Time;
using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace DrivingRecords
{
    internal class UnixTimeSentinelElement : IElement
    {
        public override object Value
        {
            get { return _timestamp; }
        }
        
        private readonly UnixTime _timestamp;
        /// <summary>
        /// The constant is compared with TotalSeconds, so it matches a four-byte value of 255 (00
        /// 00 00 FF), not a single byte.
        /// </summary>
        private static readonly uint UNAVAIL = 255;

        public UnixTimeSentinelElement(byte[] data)
        {
            var tmpVal = Almero.Utils.Utils.GetU32Be(data, 0);
            _timestamp = new UnixTime(tmpVal);
        }

        public UnixTimeSentinelElement(IEnumerable<byte> data)
        {
            // Example: 00 00 00 FF gives 255, so the element is not present and no manipulation is
            // reported. 00 00 01 00 gives 256, so both are true.
            var tmp = data.Take(4).ToArray();
            var tmpVal = Almero.Utils.Utils.GetU32Be(tmp, 0);
            _timestamp = new UnixTime(tmpVal);
        }

        public override string ToString()
        {
            return _timestamp.ToString();
        }

        public override bool IsPresent
        {
            get
            {
                return _timestamp.TotalSeconds != UNAVAIL;
            }
        }

        protected override bool AlmeroManipulationOccured
        {
            get
            {
                return _timestamp.TotalSeconds != UNAVAIL;
            }
        }

        public override int Id
        {
            get { return 14; }
        }
    }
}
