/*
 * Holds a timestamp for element Id 15, either decoded from four big-endian bytes or given
 * directly, together with a reference time. A zero timestamp counts as absent and is flagged.
 * Otherwise, when a reference is set, the element is flagged if the reference lies more than two
 * years after the timestamp.
 */
using Almero.Utils.Time;
using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.RTM;
using Newtonsoft.Json;

namespace Frames
{
    internal class UnixTimeRangeElement : IElement
    {
        public override object Value
        {
            get { return _timestamp; }
        }

        private readonly UnixTime _ref;        
        private readonly UnixTime _timestamp;

        public UnixTimeRangeElement(byte[] data, UnixTime reference)
        {
            var tmpVal = Almero.Utils.Utils.GetU32Be(data, 0);
            _timestamp = new UnixTime(tmpVal);
            _ref = reference;
        }

        public UnixTimeRangeElement(IEnumerable<byte> data, UnixTime reference)
        {
            var tmp = data.Take(4).ToArray();
            var tmpVal = Almero.Utils.Utils.GetU32Be(tmp, 0);
            _timestamp = new UnixTime(tmpVal);
            _ref = reference;
        }

        /// <summary>
        /// Takes an already decoded timestamp, which skips the byte parsing.
        /// </summary>
        public UnixTimeRangeElement(UnixTime timestamp, UnixTime reference)
        {
            _timestamp = timestamp;
            _ref = reference;
        }

        public override string ToString()
        {
            return _timestamp.ToString();
        }

        protected override bool AlmeroManipulationOccured
        {
            get
            {
                bool ret = !IsPresent;
                // A null reference skips the age check, so a present timestamp then passes.
                if (!ret && _ref != null)
                {
                    // The variable holds the timestamp plus two years. A timestamp three years
                    // before the reference is flagged; one from a year before is not.
                    var twoYearsBefore = _timestamp.AddYears(2);
                    // Both sides are cast to long, so the difference can go negative when the
                    // reference is within two years, instead of wrapping around as an unsigned
                    // value.
                    ret = (((long)_ref.TotalSeconds - (long)twoYearsBefore.TotalSeconds) > 0);
                }

                return ret;
            }
        }

        public override bool IsPresent
        {
            get
            {
                return (_timestamp.TotalSeconds != 0);
            }
        }

        public override int Id
        {
            get { return 15; }
        }
    }
}
