/*
 * Reuses DailyDrivingTime's resolution of 4 and its default limit of 1000, but reports the Id from
 * LONGEST_DAILY_DRIVING_TIME_ONGOING_WEEK.
 */
using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.RTM;

namespace DrivingRecords
{
    internal class WeeklyDrivingTime : DailyDrivingTime
    {
        public WeeklyDrivingTime(byte value) : this(value, 1000) { }
        /// <summary>
        /// Unlike DailyDrivingTime's sequence constructor, this one passes the limit of 1000
        /// explicitly to the two-argument form.
        /// </summary>
        public WeeklyDrivingTime(IEnumerable<byte> value) : this(value, 1000) { }

        public WeeklyDrivingTime(byte value, int limit) : base(value, limit)
        {
        }

        /// <summary>
        /// Only the first byte reaches the base; an empty sequence throws.
        /// </summary>
        public WeeklyDrivingTime(IEnumerable<byte> values, int limit) : base(values.First(), limit)
        {
        }
        
        public override int Id
        {
            get { return RemoteTachoMonitor.LONGEST_DAILY_DRIVING_TIME_ONGOING_WEEK.Index();}
        }        
    }
}
