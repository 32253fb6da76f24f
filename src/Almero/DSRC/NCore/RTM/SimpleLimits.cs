/*
 * Plain settable ILimits, so callers can supply their own thresholds, for example through
 * RemoteTachoMonitorBuilder.Limits.
 */
using System;



namespace Almero.DSRC.NCore.RTM
{
    /// <summary>
    /// Implementierung der <see cref="ILimits"/> Schnittstelle.
    /// </summary>
    public class SimpleLimits : ILimits
    {
        /// <summary>
        /// Ruft das Standard-Grenzwert-Objekt ab.
        /// </summary>
        public static SimpleLimits Default
        {
            get
            {
                // Every read builds a new object copied from DefaultLimitsProvider, so editing one
                // returned instance leaves later Default results and the provider unchanged.
                return new SimpleLimits()
                {
                    Speed = Frames.DefaultLimitsProvider.GetInstance().Speed,
                    ContinousDriving = Frames.DefaultLimitsProvider.GetInstance().ContinousDriving,
                    FortnightlyDriving = Frames.DefaultLimitsProvider.GetInstance().FortnightlyDriving,
                    GnssAuth = Frames.DefaultLimitsProvider.GetInstance().GnssAuth,
                    LongestDailyShift = Frames.DefaultLimitsProvider.GetInstance().LongestDailyShift,
                    LongestDailyWeek = Frames.DefaultLimitsProvider.GetInstance().LongestDailyWeek,
                    WeeklyDriving = Frames.DefaultLimitsProvider.GetInstance().WeeklyDriving,
                };
            }
        }

        /// <summary>
        /// When created directly instead of through Default, all limits start at 0 and GnssAuth at
        /// TimeSpan.Zero; the setters accept any value without checks.
        /// </summary>
        public int Speed { get; set; }
        public TimeSpan GnssAuth { get; set; }
        public int ContinousDriving { get; set; }
        public int LongestDailyShift { get; set; }
        public int LongestDailyWeek { get; set; }
        public int WeeklyDriving { get; set; }
        public int FortnightlyDriving { get; set; }
    }
}
