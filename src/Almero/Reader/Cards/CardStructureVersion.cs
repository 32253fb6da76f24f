/*
 * Represents a two-byte card structure version, read as major then minor. Its display name comes
 * from a localized key built from the major number; for example, major 2 uses
 * app_card_structure_version_2. Also adds two type checks on TypeOfTachographCardId.
 */
using System;

using Almero.Utils;

namespace Almero.Reader.Cards
{
    public sealed class CardStructureVersion : IEquatable<CardStructureVersion>
    {
        public Byte Major { get; private set; }
        public Byte Minor { get; private set; }
        public readonly String Name;

        public static CardStructureVersion Get(Byte[] data, Int32 offset)
        {
            Byte major = data[offset];
            Byte minor = data[offset + 1];
            return new CardStructureVersion(major, minor);
        }
        CardStructureVersion(Byte major, Byte minor)
        {
            this.Major = major;
            this.Minor = minor;
            this.Name = Loc.GetString("app_card_structure_version_" + major);
        }
        CardStructureVersion(Byte[] buffer, Int32 offset) : this(buffer[offset], buffer[offset + 1]) { }
        public CardStructureVersion(Byte[] data) : this(data, 0) {}

        public override String ToString()
        {
            return  String.Format(Loc.GetString("app_card_structure_version") , Name, Major, Minor);
        }

        /// <summary>
        /// Compares only Major and Minor; Name is derived from Major, so it adds nothing. A null
        /// argument gives false.
        /// </summary>
        public bool Equals(CardStructureVersion other)
        {
            return other != null && Major.Equals(other.Major) && Minor.Equals(other.Minor);
        }
    }

    /// <summary>
    /// Each predicate tests equality with one enum value.
    /// </summary>
    public static class TypeOfTachographCardIdExtension
    {
        public static Boolean IsWorkshopCard(this TypeOfTachographCardId type)
        {
            return type == TypeOfTachographCardId.WORKSHOP;
        }

        public static Boolean IsControlCard(this TypeOfTachographCardId type)
        {
            return type == TypeOfTachographCardId.CONTROL;
        }
    }
}
