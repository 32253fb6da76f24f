/*
 * Holds a card's type and structure version, either given directly or parsed from a buffer. When
 * parsing, the byte at offset must be a defined TypeOfTachographCardId value, and the next two
 * bytes form the version.
 */
using System;

using Almero.Utils;

namespace Almero.Reader.Cards
{
    public class ApplicationIdentification
    {
        public TypeOfTachographCardId TypeOfTachographCard { get; private set; }

        public CardStructureVersion CardStructureVersion { get; private set; }

        public ApplicationIdentification(TypeOfTachographCardId type, CardStructureVersion version)
        {
            this.TypeOfTachographCard = type;
            this.CardStructureVersion = version;
        }

        public ApplicationIdentification(Byte[] data, Int32 offset)
        {
            // An undefined type byte throws ArgumentException, with the byte and the enum name in
            // a localized message.
            if (!Enum.IsDefined(typeof(TypeOfTachographCardId), data[offset]))
            {
                throw new ArgumentException(String.Format(Loc.GetString("app_excp_undef_enum"), data[offset], typeof(TypeOfTachographCardId).Name));
            }
            this.TypeOfTachographCard = (TypeOfTachographCardId)data[offset];
            this.CardStructureVersion = CardStructureVersion.Get(data, offset + 1);
        }
    }
}
