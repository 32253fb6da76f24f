/*
 * Defines the card kinds and a read-only contract for a card's number, issuer, validity dates,
 * issuing body and holder.
 */
using Almero.Utils.Time;

namespace Almero.Reader.Cards {
	/// <summary>
	/// Raw byte values cast directly to this enum; anything outside 1–4 stays unnamed.
	/// </summary>
	public enum TypeOfTachographCardId : byte {
		DRIVER  = 0x01,
		WORKSHOP = 0x02,
		CONTROL = 0x03,
		COMPANY = 0x04
	}

	public interface ICardIdentification {
		string CardNumber { get; }
		string IssuingMemberState { get; }
		string CardIssuingAuthorityName { get; }
		UnixTime CardValidityBegin { get; }
		UnixTime CardExpiryDate { get; }

		string BodyName { get; }
		string BodyAddress { get; }

		string HolderSurname { get; }
		string HolderFirstNames { get; }
		string CardHolderPreferredLanguage { get; }

	}
}
