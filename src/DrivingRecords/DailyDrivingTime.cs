/*
 * Daily driving time with a resolution of 4, so raw bytes up to 250 map to 0 through 1000. The
 * default limit, MAXIMUM_DAILY_DRIVE_TIME, is 1000, the same as that ceiling.
 */
using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.RTM;
using Almero.DSRC.NCore.RTM.Elements;

namespace DrivingRecords
{
    internal class DailyDrivingTime : DrivingTime
    {
        const int MAXIMUM_DAILY_DRIVE_TIME = 1000;
        
        public DailyDrivingTime(byte value, int limit) : base(value, limit)
        {
        }
        /// <summary>
        /// Passes only the first byte to the base; an empty sequence throws.
        /// </summary>
        public DailyDrivingTime(IEnumerable<byte> values, int limit) : base(values.First(), limit)
        {
        }
        public DailyDrivingTime(byte value) : this(value, MAXIMUM_DAILY_DRIVE_TIME)
        {
        }
        /// <summary>
        /// Goes through the single-byte constructor, so the default limit of 1000 applies.
        /// </summary>
        public DailyDrivingTime(IEnumerable<byte> value) : this(value.First()) { }
        

        public override int Resolution
        {
            get { return 4; }
        }

        public override int Id
        {
            get { return RemoteTachoMonitor.LONGEST_DAILY_DRIVING_TIME_RTM_SHIFT.Index();}
        }
    }
}
