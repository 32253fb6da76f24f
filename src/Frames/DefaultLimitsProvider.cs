/*
 * Supplies constant default limits through one shared instance; the private constructor leaves
 * GetInstance as the only way to get it, and both the builder and SimpleLimits.Default start from
 * it.
 */
using System;

using Almero.Utils.Time;

using Almero.DSRC.NCore.RTM;

namespace Frames
{
    internal class DefaultLimitsProvider : Almero.DSRC.NCore.RTM.ILimits
    {
        private DefaultLimitsProvider() { }

        public int Speed { get { return 255; } }

        /// <summary>
        /// ToDictionary turns these ten minutes into 10.
        /// </summary>
        public TimeSpan GnssAuth { get { return TimeSpan.FromMinutes(10); } }

        public int ContinousDriving { get { return 500; } }

        public int LongestDailyShift { get { return 1000; } }

        public int LongestDailyWeek { get { return 1000; } }

        public int WeeklyDriving { get { return 5000; } }

        public int FortnightlyDriving { get { return 7500; } }

        static readonly DefaultLimitsProvider instance = new DefaultLimitsProvider();

        public static Almero.DSRC.NCore.RTM.ILimits GetInstance() { return instance; }
    }
}
