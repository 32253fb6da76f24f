using System.Collections.Generic;
using System.Linq;
using Almero.DSRC.NCore.RTM;

namespace PresTacho.Models
{
    /// <summary>
    /// The user's settings kept between runs: filter level per RTM value, limits, value order and sound set.
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// One entry per RTM value. Both default lists below hold exactly this many items, indices
        /// 0 to 24.
        /// </summary>
        private const int ElementCount = 25;

        public static Configuration Default
        {
            // Builds a new instance on every call, so callers may change it freely.
            // NotificationSoundSet stays null here.
            get
            {
                return new Configuration()
                {
                    FilterLevels = Enumerable.Repeat(Almero.DSRC.NCore.RTM.FilterLevels.WARNING, ElementCount).ToList(),
                    Limiter = SimpleLimits.Default,
                    SortingOrder = new HashSet<int>(Enumerable.Range(0, ElementCount)),
                };
            }
        }

        public List<FilterLevels> FilterLevels { get; set; }

        public SimpleLimits Limiter { get; set; }

        public HashSet<int> SortingOrder { get; set; }

        public string NotificationSoundSet { get; set; }
    }
}
