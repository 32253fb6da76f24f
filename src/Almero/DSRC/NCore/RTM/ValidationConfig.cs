using System.Collections.ObjectModel;
using System.Collections.Generic;

using System; using System.Linq;


namespace Almero.DSRC.NCore.RTM
{
    /// <summary>
    /// Klasse, um Einstellungen in der Datenvalidierung und die endgültige Berechnung zu konfigurieren.
    /// </summary>
    public class ValidationConfig : IEquatable<ValidationConfig>
    {
        /// <summary>
        /// Ruft eine Liste ab, um eine bestimmte FilterLevel für jede Kategorie festzulegen.
        /// </summary>
        public readonly ReadOnlyCollection<FilterLevels> FilterLevel;

        /// <summary>
        /// Ruft eine Liste der endgültigen Limits ab.
        /// </summary>
        public readonly ReadOnlyCollection<object> Bounds;

        /// <summary>
        /// Konstruiert ein <see cref="ValidationConfig"/> anhang,die Listen der Parameter.
        /// </summary>
        /// <param name="filterLevel">Ein parameter, um die FilterLevel zu bestimmen</param>
        /// <param name="bounds">Ein parameter, um die Bounds zu bestimmen</param>
        public ValidationConfig(List<FilterLevels> filterLevel, List<Object> bounds)
        {
            // AsReadOnly only wraps the caller's list, so later changes to that list still show
            // through. Passing a null list throws.
            FilterLevel = filterLevel.AsReadOnly();
            Bounds = bounds.AsReadOnly();
        }

        /// <summary>
        /// Konstruiert ein inhaltlich leeres <see cref="ValidationConfig"/>. Die abhängige Felder sind leere.
        /// </summary>
        public ValidationConfig()
        {
            // Adds one SKIPPED entry per RemoteTachoMonitor member. Only the count of the range
            // matters; its values are ignored.
            FilterLevel = Enumerable.Range(0, Enum.GetValues(typeof(RemoteTachoMonitor)).Length).Select(b => FilterLevels.SKIPPED).ToList().AsReadOnly();
            // Holds one boxed integer 0 per enum member, so the list matches FilterLevel in
            // length.
            Bounds = Enumerable.Repeat<object>(0, Enum.GetValues(typeof(RemoteTachoMonitor)).Length).ToList().AsReadOnly();
        }

        /// <summary>
        /// SequenceEqual compares boxed bounds by value, so two separately boxed zeros are equal.
        /// Passing a null other throws.
        /// </summary>
        public bool Equals(ValidationConfig other) { return FilterLevel.SequenceEqual(other.FilterLevel) && Bounds.SequenceEqual(other.Bounds); }
    }
}
