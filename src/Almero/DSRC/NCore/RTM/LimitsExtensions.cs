/*
 * Turns an ILimits into a dictionary with one integer per limit, keyed by the RemoteTachoMonitor
 * entry that limit applies to, so callers can look a limit up by monitor element.
 */
using System.Collections.Generic;



namespace Almero.DSRC.NCore.RTM
{
    public static class LimitsExtensions
    {
        /// <summary>
        /// Konvertiert ein <see cref="ILimits"/> zu einem Wörterbuch.
        /// </summary>
        /// <returns>Ein Wörterbuch, die Standard Geschwindigkeiten und Schranken enthält</returns>
        public static IDictionary<RemoteTachoMonitor, int> ToDictionary(this ILimits value)
        {
            // GnssAuth is a TimeSpan and is stored as whole minutes, the int cast dropping any
            // fraction: the default ten minutes gives 10, while 90 seconds would give 1.
            return new Dictionary<RemoteTachoMonitor, int>()
            {
                { RemoteTachoMonitor.CURRENT_SPEED, value.Speed },
                { RemoteTachoMonitor.LONGEST_DAILY_DRIVING_TIME_ONGOING_WEEK, value.LongestDailyWeek },
                { RemoteTachoMonitor.LONGEST_DAILY_DRIVING_TIME_RTM_SHIFT, value.LongestDailyShift },
                { RemoteTachoMonitor.LAST_GNSS_AUTH_TIMESTAMP, (int)value.GnssAuth.TotalMinutes },
                { RemoteTachoMonitor.WEEKLY_DRIVING_TIME, value.WeeklyDriving },
                { RemoteTachoMonitor.CONTINOUS_DRIVING, value.ContinousDriving },
                { RemoteTachoMonitor.FORTNIGHTLY_DRIVING_TIME, value.FortnightlyDriving }
            };
        }
    }
}
