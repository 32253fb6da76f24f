using System;



namespace Almero.DSRC.NCore.RTM
{
    /// <summary>
    /// Eintrag im RTM Monitor Datenfeld.
    /// </summary>
    public abstract class IElement : ICloneable
    {
        /// <summary>
        /// Protected, so only subclasses can create elements.
        /// </summary>
        protected IElement() { }

        /// <summary>
        /// When set, this replaces the built-in check completely and receives Value. Clone copies
        /// the reference, so clones share the same detector.
        /// </summary>
        public Func<object, bool> ManipulationDetector;

        /// <summary>
        /// Ruft den Wert des Eintrags. 
        /// </summary>
        public abstract object Value { get; }

        /// <summary>
        /// Ruft einen Wert ab, das bestimmt, ob die eingebaute Prüfung des Elements eine Manipulation erkannt hat.
        /// </summary>
        protected abstract bool AlmeroManipulationOccured { get; }

        /// <summary>
        /// Ruft einen Wert ab, das bestimmt, ob das Element von der Tacho Gerat manipuliert wurde.
        /// </summary>
        public bool ManipulationOccured { get { return (ManipulationDetector != null) ? ManipulationDetector(Value) : AlmeroManipulationOccured; } }

        /// <summary>
        /// Gibt den ID des Elements zurück.
        /// </summary>
        public abstract int Id { get; }

        /// <summary>
        /// Überprüft ob die Instanz relevant für die letzten 10 Tage ist.
        /// </summary>
        public virtual bool InLast10Days { get { return false; } }


        /// <summary>
        /// Bestimmt ob die Element im Datenfeld vorhanden ist.
        /// </summary>
        public virtual bool IsPresent { get { return true; } }

        /// <summary>
        /// Id is one higher than the enum value, so member value 0 matches Id 1. This is the same
        /// offset Index() uses.
        /// </summary>
        public bool IsId(RemoteTachoMonitor id) { return (int)id + 1 == this.Id; }

        /// <summary>
        /// Erstellt eine flache Kopie des Elements.
        /// </summary>
        public object Clone() { return MemberwiseClone(); }

        /// <summary>
        /// Forces every subclass to provide its own text form.
        /// </summary>
        public abstract override string ToString();
    }
}
