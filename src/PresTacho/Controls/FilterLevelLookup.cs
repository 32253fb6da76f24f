/*
 * Maps each of three filter levels to a localized label and a list icon, built once on first use
 * of the class; the label text comes from the shared string resource manager, looked up with keys
 * taken from the string table.
 */
using System.Collections.Generic;
using System.Resources;
using Almero.DSRC.NCore.RTM;
using App.Strings2;
using PresTacho.LanGen;
using PresTacho.Properties;

namespace PresTacho.Controls
{
    using Strings = PresTacho.LanGen.Strings;

    internal static class FilterLevelLookup
    {
        /// <summary>
        /// This must stay above entries, because static field initializers run in textual order and
        /// entries reads it while being built.
        /// </summary>
        private static readonly ResourceManager resourceManager = Strings.ResourceManager;

        private static readonly Dictionary<FilterLevels, FilterLevelInfo> entries = new Dictionary<FilterLevels, FilterLevelInfo>
        {
            {FilterLevels.SKIPPED, new FilterLevelInfo(resourceManager.GetString(StringTable.GetString236()), Resources.ListOk)},
            {FilterLevels.WARNING, new FilterLevelInfo(resourceManager.GetString(StringTable.GetString237()), Resources.ListAlert)},
            {FilterLevels.ALERT, new FilterLevelInfo(resourceManager.GetString(StringTable.GetString238()), Resources.ListStop)}
        };

        public static FilterLevelInfo Get(FilterLevels level)
        {
            // Any level other than the three registered throws KeyNotFoundException.
            return entries[level];
        }
    }
}
