/*
 * Decodes a 211-byte card identification record and holds the result. CardIdentificationBuilder
 * copies the record from a buffer and decodes fields through a fixed offset table each time a
 * property is read. Build reads every field once into a CardIdentification, a plain settable
 * holder that can also test whether a time falls in its validity period. Both classes implement
 * ICardIdentification.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Almero.Internal;
using Almero.Utils.Time;
using Almero.Utils;
using Almero.Utils.Countries;

namespace Almero.Reader.Cards
{
    public class CardIdentification: ICardIdentification
    {
        private String mCardNumber;
        private String mIssuingMemberState;
        private String mCardIssuingAuthorityName;
        private UnixTime mCardValidityBegin;
        private UnixTime mCardExpiryDate;
        private String mBodyName;
        private String mBodyAddress;
        private String mHolderSurname;
        private String mHolderFirstNames;
        private String mCardHolderPreferredLanguage;

        public CardIdentification()
        {
        }

        public String CardNumber
        {
            get { return this.mCardNumber; }
            set { this.mCardNumber = value; }
        }

        public String IssuingMemberState
        {
            get { return this.mIssuingMemberState; }
            set { this.mIssuingMemberState = value; }
        }

        public String CardIssuingAuthorityName
        {
            get { return this.mCardIssuingAuthorityName; }
            set { this.mCardIssuingAuthorityName = value; }
        }

        public UnixTime CardValidityBegin
        {
            get { return this.mCardValidityBegin; }
            set { this.mCardValidityBegin = value; }
        }

        public UnixTime CardExpiryDate
        {
            get { return this.mCardExpiryDate; }
            set { this.mCardExpiryDate = value; }
        }

        public String BodyName
        {
            get { return this.mBodyName; }
            set { this.mBodyName = value; }
        }

        public String BodyAddress
        {
            get { return this.mBodyAddress; }
            set { this.mBodyAddress = value; }
        }

        public String HolderSurname
        {
            get { return this.mHolderSurname; }
            set { this.mHolderSurname = value; }
        }

        public String HolderFirstNames
        {
            get { return this.mHolderFirstNames; }
            set { this.mHolderFirstNames = value; }
        }

        public String CardHolderPreferredLanguage
        {
            get { return this.mCardHolderPreferredLanguage; }
            set { this.mCardHolderPreferredLanguage = value; }
        }
        /// <summary>
        /// True when unixTime is not before CardValidityBegin and CardExpiryDate is after it.
        /// Whether the endpoints count depends on UnixTime's IsBefore and IsAfter.
        /// </summary>
        public Boolean IsValidDatetime(UnixTime unixTime)
        {
            return !unixTime.IsBefore(CardValidityBegin) && CardExpiryDate.IsAfter(unixTime);
        }
    }
    /// <summary>
    /// Nothing is cached, so every property read decodes its bytes again from the builder's own
    /// copy.
    /// </summary>
    public class CardIdentificationBuilder : ICardIdentification
    {
        /// <summary>
        /// Keys of FIELD_LOCATIONS. CardIssueDate is decoded by the builder but has no counterpart
        /// in CardIdentification.
        /// </summary>
        enum CardField
        {
            IssuingMemberState,

            CardNumber,
            CardIssuingAuthorityName,
            CardIssueDate,

            CardValidityBegin,
            CardExpiryDate,
            BodyName,
            BodyAddress,
            HolderSurname,
            HolderFirstNames,
            CardHolderPreferredLanguage,
        }
        /// <summary>
        /// Fields are contiguous, each offset being the previous offset plus its length: 0+1=1,
        /// 1+16=17, 17+36=53, 53+4=57, and so on up to 209+2=211, which equals FILE_SIZE. Labels
        /// are localized once, when the class is first initialized.
        /// </summary>
        static readonly Dictionary<CardField, FieldLocation> FIELD_LOCATIONS = new Dictionary<CardField, FieldLocation> 
            {
                {CardField.IssuingMemberState, new FieldLocation(0, 1, Loc.GetString("app_card_identification_member_state"))},

                {CardField.CardNumber,  new FieldLocation(1, 16, Loc.GetString("app_card_identification_card_number"))},
                {CardField.CardIssuingAuthorityName,  new FieldLocation(17, 36, Loc.GetString("app_card_identification_issue_authority"))},
                {CardField.CardIssueDate,  new FieldLocation(53, 4, Loc.GetString("app_card_identification_issue_date"))},

                {CardField.CardValidityBegin,  new FieldLocation(57, 4, Loc.GetString("app_card_identification_validation_begin_date"))},
                {CardField.CardExpiryDate,  new FieldLocation(61, 4, Loc.GetString("app_card_identification_expiry_date"))},
                {CardField.BodyName,  new FieldLocation(65, 36, Loc.GetString("app_card_identification_body_name"))},
                {CardField.BodyAddress,  new FieldLocation(101, 36, Loc.GetString("app_card_identification_body_address"))},
                {CardField.HolderSurname,  new FieldLocation(137, 36, Loc.GetString("app_card_identification_holder_surname"))},
                {CardField.HolderFirstNames,  new FieldLocation(173, 36, Loc.GetString("app_card_identification_holder_name"))},
                {CardField.CardHolderPreferredLanguage,  new FieldLocation(209, 2, Loc.GetString("app_card_identification_preffered_language"))},
            };
        

        /// <summary>
        /// Total bytes copied from the source; this must match the end of the last field in
        /// FIELD_LOCATIONS.
        /// </summary>
        static readonly Int32 FILE_SIZE = 211;

        readonly Byte[] mData;

        /// <summary>
        /// Copies at most FILE_SIZE bytes from offset, so later changes to the caller's array don't
        /// show here. A source that is too short gives a shorter copy, and reading a field past its
        /// end throws.
        /// </summary>
        public CardIdentificationBuilder(byte[] data, int offset)
        {
            this.mData = data.Skip(offset).Take(FILE_SIZE).ToArray();
        }

        public String IssuingMemberState
        {
            get
            {
                // Byte 0 is passed to CountryMapper.GetFromAlphaNationCode, and the NationCode of
                // the mapped country is returned.
                var property = FIELD_LOCATIONS[CardField.IssuingMemberState];
                return CountryMapper.GetFromAlphaNationCode(mData[property.Offset]).NationCode;
            }
        }

        public String CardNumber 
        {
            get 
            {
                return ExtractStringFrom(CardField.CardNumber);
            }
        }

        public String CardIssuingAuthorityName
        {
            get 
            {
                return GetCodePageString(CardField.CardIssuingAuthorityName);
            }
        }

        /// <summary>
        /// Available only through this property; Build doesn't copy it.
        /// </summary>
        public UnixTime CardIssueDate
        {
            get
            {
                return GetDateTime(CardField.CardIssueDate);
            }
        }

        public UnixTime CardValidityBegin
        {
            get
            {
                return GetDateTime(CardField.CardValidityBegin);
            }
        }

        public UnixTime CardExpiryDate
        {
            get 
            {
                return GetDateTime(CardField.CardExpiryDate);
            }
        }

        public String BodyName
        {
            get
            {
                return GetCodePageString(CardField.BodyName);
            }
        }

        public String BodyAddress
        {
            get 
            {
                return GetCodePageString(CardField.BodyAddress);
            }
        }

        public String HolderSurname
        {
            get
            {
                return GetCodePageString(CardField.HolderSurname);
            }
        }

        public String HolderFirstNames
        {
            get
            {
                return GetCodePageString(CardField.HolderFirstNames);
            }
        }

        public String CardHolderPreferredLanguage
        {
            get 
            {
                return ExtractStringFrom(CardField.CardHolderPreferredLanguage);
            }
        }

        /// <summary>
        /// Reads four bytes with GetU32Be at the field's offset. The table Length isn't consulted,
        /// so this suits only the four-byte date fields.
        /// </summary>
        private UnixTime GetDateTime(CardField field) 
        {
            var property = FIELD_LOCATIONS[field];
            return new UnixTime(Almero.Utils.Utils.GetU32Be(mData, property.Offset));
        }

        /// <summary>
        /// The field's first byte selects the character set and the rest is text. Example:
        /// HolderSurname at offset 137 with length 36 takes byte 137 for the encoding and decodes
        /// bytes 138 to 172, which is 35 bytes, then trims. A byte that the Encodings constructor
        /// rejects with ArgumentException falls back to Encodings.Default.
        /// </summary>
        private String GetCodePageString(CardField field) 
        {
            var property = FIELD_LOCATIONS[field];
            var firstByte = mData[property.Offset];
            Encodings encoding; 
            try
            {
                encoding = new Encodings(firstByte);
            }
            catch (ArgumentException)
            {
                encoding = Encodings.Default;
            }
            return encoding.GetString(mData, property.Offset + 1, property.Length - 1).Trim();
        }

        /// <summary>
        /// Decodes the whole field as ASCII, with no leading encoding byte; for example, CardNumber
        /// covers bytes 1 to 16.
        /// </summary>
        private String ExtractStringFrom(CardField field)
        {
            var property = FIELD_LOCATIONS[field];
            return System.Text.Encoding.ASCII.GetString(mData, property.Offset, property.Length).Trim();
        }

        /// <summary>
        /// Returns a copy so callers can't change the bytes the getters decode.
        /// </summary>
        public Byte[] ToBytes()
        {
            return (Byte[])mData.Clone();
        }

        /// <summary>
        /// Decodes every field now, so a malformed record throws here, and the result no longer
        /// depends on mData.
        /// </summary>
        public CardIdentification Build()
        {
            return new CardIdentification
            {
                BodyAddress = this.BodyAddress,
                BodyName = this.BodyName,
                CardExpiryDate = CardExpiryDate,
                CardHolderPreferredLanguage = CardHolderPreferredLanguage,
                CardIssuingAuthorityName = CardIssuingAuthorityName,
                CardNumber = CardNumber,
                CardValidityBegin = CardValidityBegin,
                HolderFirstNames = HolderFirstNames,
                HolderSurname = HolderSurname,
                IssuingMemberState = IssuingMemberState
            };
        }
    }
}
