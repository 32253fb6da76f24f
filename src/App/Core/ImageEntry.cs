using System;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;

namespace App.Core
{
    /// <summary>
    /// Stavka koja sadrži ključ slike u resursima i tekst za prikaz.
    /// </summary>
    internal class ImageEntry : IEquatable<ImageEntry>
    {
        /// <summary>
        /// Equality and hashing use both key and displayName; neither changes after construction,
        /// since the setters are private and only the constructor calls them.
        /// </summary>
        private string key;
        private string displayName;

        /// <summary>
        /// Vraća ključ slike u resursima.
        /// </summary>
        internal string GetKey()
        {
            return key;
        }

        private void SetKey(string value)
        {
            key = value;
        }

        /// <summary>
        /// Vraća tekst za prikaz.
        /// </summary>
        internal string GetDisplayName()
        {
            return displayName;
        }

        private void SetDisplayName(string value)
        {
            displayName = value;
        }

        /// <summary>
        /// Učitava sliku iz resursa na osnovu ključa.
        /// </summary>
        internal Image LoadImage()
        {
            // Returns null when no resource has this key; a resource that is not an Image throws
            // InvalidCastException.
            return (Image)PresTacho.Properties.Resources.ResourceManager.GetObject(GetKey());
        }

        /// <summary>
        /// Konstruktor stavke.
        /// </summary>
        /// <param name="key">Ključ slike u resursima.</param>
        /// <param name="displayName">Tekst za prikaz.</param>
        internal ImageEntry(string key, string displayName)
        {
            SetKey(key);
            SetDisplayName(displayName);
        }

        /// <summary>
        /// Vraća tekst za prikaz.
        /// </summary>
        /// <returns>Tekst stavke.</returns>
        public override string ToString()
        {
            return GetDisplayName();
        }

        public bool Equals(ImageEntry other)
        {
            // Routed through Equals(object) so both overloads share one rule.
            return Equals((object)other);
        }

        /// <summary>
        /// Poredi stavke po ključu i tekstu.
        /// </summary>
        /// <param name="obj">Objekat sa kojim se vrši poređenje objekata.</param>
        /// <returns>Da li su objekti jednaki.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is ImageEntry))
            {
                return false;
            }

            ImageEntry imageEntry = obj as ImageEntry;

            if (ReferenceEquals(this, imageEntry))
            {
                return true;
            }

            return GetKey() == imageEntry.GetKey()
                && GetDisplayName() == imageEntry.GetDisplayName();
        }
        /// <summary>
        /// Heš kod za objekat je heš kod spojenog ključa i teksta.
        /// </summary>
        /// <returns>Hash code objekta.</returns>
        public override int GetHashCode()
        {
            // Equal entries always hash alike; a null part is concatenated as empty, and different
            // splits such as ("ab","c") and ("a","bc") collide, which only costs lookup speed.
            return (GetKey() + GetDisplayName()).GetHashCode();
        }
        /// <summary>
        /// Pomoćna metoda koja poredi da li su dva objekta ista.
        /// </summary>
        /// <param name="first">Prvi operand.</param>
        /// <param name="second">Drugi operand.</param>
        /// <returns>Da li su objekti isti.</returns>
        public static bool operator ==(ImageEntry first, ImageEntry second)
        {
            if (first is null)
            {
                if (second is null)
                {
                    return true;
                }

                return false;
            }

            // With first non-null, a null second gives false through Equals.
            if (first.Equals(second))
            {
                return true;
            }

            return false;
        }

        public static bool operator !=(ImageEntry first, ImageEntry second)
        {
            if (first is null)
            {
                if (second is null)
                {
                    return false;
                }

                return true;
            }

            if (first.Equals(second))
            {
                return false;
            }

            return true;
        }
    }
}
