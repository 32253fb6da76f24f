using System; using System.Linq; using System.Collections; using System.Collections.Generic;

using Strings;


namespace Almero.DSRC.NCore.RTM
{
    /// <summary>
    /// Repraesentiert ein RTM Monitordatenfeld
    /// </summary>
    public class RtmData : IRtmData, IEnumerable<IElement>
    {
        /// <summary>
        /// Die Anzahl der RTM Monitorelemente.
        /// </summary>
        public static readonly int Count = Enum.GetValues(typeof(RemoteTachoMonitor)).Length;

        /// <summary>
        /// Entries hands out this same list, so changes made through it are visible to GetEntry and
        /// to enumeration.
        /// </summary>
        private readonly List<IElement> entriesValue;

        /// <summary>
        /// Takes the list as given, without copying it.
        /// </summary>
        internal RtmData(List<IElement> entries)
        {
            entriesValue = entries;
        }

        /// <summary>
        /// Gibt den Eintrag im Datenfeld zurück.
        /// </summary>
        /// <param name="id">der Eintrag id.</param>
        /// <returns>Ein RTM Monitordatenfeld Eintrag.</returns>
        public IElement GetEntry(int id)
        {
            // The check is against the number of RemoteTachoMonitor members, not the entries held.
            // In a Basic instance an id past its entries passes here and fails at the list
            // indexer.
            if ((id < 0) || (id >= Count)) throw new ArgumentOutOfRangeException(string.Format(StringTable.GetString94(), Count));

            return entriesValue[id];
        }

        /// <summary>
        /// Gibt den typeisierten Eintrag im Datenfeld zurück.
        /// </summary>
        /// <typeparam name="T">Der Typ, der dem Element entspricht.</typeparam>
        /// <returns>Ein RTM Monitordatenfeld Eintrag.</returns>
        public T GetEntry<T>() where T : IElement { return (T)entriesValue.FirstOrDefault(b => b.GetType() == typeof(T)); }

        /// <summary>
        /// Bestimmt ob der Eintrag in der Datenfeld manipuliert war.
        /// </summary>
        /// <param name="id">Der Eintrag id.</param>
        /// <returns>Ist wahr wenn manipulierung in einem Eintrag detektiert wurde.</returns>
        public bool ManipulationOccured(int id) { return GetEntry(id).ManipulationOccured; }

        /// <summary>
        /// Ruft ein Liste der Einträge im Datenfeld.
        /// </summary>
        public List<IElement> Entries { get { return entriesValue; } }

        /// <summary>
        /// Ruft das Digitale Kontrollaufzeichnungsgerät Protokoll Format der RTM Monitordatenfeld
        /// </summary>
        public byte[] Bytes { get; internal set; }

        /// <summary>
        /// Any count other than the basic entry number is reported as Extended.
        /// </summary>
        public Version Version { get { return (Entries.Count() != VersionExtensions.BASIC_ENTRY_NUMBER) ? Version.Extended : Version.Basic; } }

        public IEnumerator<IElement> GetEnumerator() { return entriesValue.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return entriesValue.GetEnumerator(); }
    }
}
