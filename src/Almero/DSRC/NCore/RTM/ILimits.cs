using System;

namespace Almero.DSRC.NCore.RTM
{
    /// <summary>
    /// Repraesentert eine Sammlung von Geschwindigkeiten und zeitlichen Schwellwerten, anhand derer ein RTM-Datensatz  validiert werden kann.
    /// </summary>
    public interface ILimits
    {
        /// <summary>
        /// Ruft die Geschwindigkeit ab.
        /// </summary>
        int Speed { get; }

        /// <summary>
        /// Ruft die GNSS-Authentifizierung a.
        /// </summary>
        TimeSpan GnssAuth { get; }

        /// <summary>
        /// Ruft the fortlaufende Fahrzeitulassigereichung ab.
        /// </summary>
        int ContinousDriving { get; }

        /// <summary>
        /// Ruft the laengste tägliche Fahrzeitzulässigerreichung der RTM-Schicht ab.
        /// </summary>
        int LongestDailyShift { get; }

        /// <summary>
        /// Ruft the laengste tägliche Fahrzeitzulässigkeit der aktuellen Woche ab..
        /// </summary>
        int LongestDailyWeek { get; }

        /// <summary>
        /// Ruft the Wochenfahrzeitzulässigkeit ab.
        /// </summary>
        int WeeklyDriving { get; }

        /// <summary>
        /// Ruft die zweiwoechentlichen Fahrzeitzulässigkeit ab.
        /// </summary>
        int FortnightlyDriving { get; }
    }
}
