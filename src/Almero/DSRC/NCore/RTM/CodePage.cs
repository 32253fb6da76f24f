namespace Almero.DSRC.NCore.RTM
{
    /// <summary>
    /// Identifiziert die Kodierungsart und den Zeichensatz, der in verschlüsselten Texten verwendet wird.
    /// </summary>
    public class CodePage
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="CodePage"/> Klasse, indem der angegebene Name und Identifizierungswert assoziert wird
        /// </summary>
        /// <param name="name">Der Name der Kodierungsart und des verwendeten Zeichensatzes.</param>
        /// <param name="value">Der Identifizierungswert der Kodierungsart und des verwendeten Zeichensatzes.</param>
        public CodePage(string name, int value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// A page built here with -1 still counts as valid: IsValid compares references, so only
        /// the shared Invalid instance is invalid.
        /// </summary>
        public CodePage(int value) : this(string.Empty, value) { }

        /// <summary>
        /// Converting a null page throws a NullReferenceException, since Value is read without a
        /// check.
        /// </summary>
        public static implicit operator int(CodePage page) { return page.Value; }

        /// <summary>
        /// Gibt einen Identifikationswert zurück, die der Integer-Identifikator darstellt, mit dem die Instanz assoziiert ist.
        /// </summary>
        public readonly int Value;

        /// <summary>
        /// Gibt einen Name zurück, die der Instanz-Identifikator darstellt, mit dem die Instanz assoziiert ist.
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// Gibt eine ungültige <see cref="CodePage"/> Instanz zurück.
        /// </summary>
        public static readonly CodePage Invalid = new CodePage(-1);

        /// <summary>
        /// Gibt einen Identifikationswert zurück, die prüft ob die <see cref="CodePage"/> Instanz gültig ist.
        /// </summary>
        public bool IsValid { get { return this != Invalid; } }

        /// <summary>
        /// Returns an empty string for pages created from a value alone.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
