namespace Almero.DSRC.NCore.RTM
{
    /// <summary>
    /// Leeres Element.
    /// </summary>
    public class EmptyElement : IElement
    {
        /// <summary>
        /// Gibt einen EmptyElement zurück.
        /// </summary>
        public static EmptyElement Instance = new EmptyElement();

        /// <summary>
        /// Private, so instances can only come from inside the class; callers use Instance.
        /// </summary>
        private EmptyElement() { }

        /// <summary>
        /// Ruft immer the null value.
        /// </summary>
        public override object Value { get { return null; } }

        /// <summary>
        /// Ruft immer -1 value.
        /// </summary>
        public override int Id { get { return -1; } }

        /// <summary>
        /// Ruft immer false value.
        /// </summary>
        protected override bool AlmeroManipulationOccured { get { return false; } }

        /// <summary>
        /// Returns an empty string rather than null, so callers can print an absent element without
        /// a check.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
