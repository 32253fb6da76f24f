/*
 * Holds one vehicle record: encrypted and security bytes, optional decrypted bytes, thumbnail and
 * image list, a card number and a VehicleId, all stamped with a creation time. Instances come from
 * the nested Builder, which takes the four required values up front, or from the copy constructor.
 * Decrypted and Images can still be set inside the assembly, and VehicleList uses this to
 * overwrite a vehicle's images with nulls when it trims stored images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almero.Utils.Time;

namespace Almero.DSRC.NCore.Communication.Models
{
    /// <summary>
    /// Entry for a vehicle.
    /// The data is immutable.
    /// </summary>
    public class Vehicle
    {
        public readonly RideId Id;
        public readonly UnixTime CreationTime;
        public readonly byte[] Encrypted;
        public readonly byte[] Security;
        private byte[] decrypted;
        public readonly string CardNumber;
        public readonly VehicleId VehicleID;
        public readonly byte[] Thumbnail;

        private List<byte[]> images;

        public bool IsValid
        {
            get
            {
                return ((Encrypted != null) && (Security != null) && (Encrypted.Length > 0) && (Security.Length > 0));
            }
        }

        public byte[] Raw
        {
            get
            {
                // Encrypted comes first, then Security, so 3 and 2 bytes give a new 5-byte array.
                // Concat throws on a null array, so check IsValid before reading this.
                return Encrypted.Concat(Security).ToArray();
            }
        }

        public byte[] Decrypted
        {
            get
            {
                return decrypted;
            }
            internal set
            {
                decrypted = value;
            }
        }

        public List<byte[]> Images
        {
            get
            {
                return images;
            }
            internal set
            {
                images = value;
            }
        }

        public bool HasImages
        {
            get
            {
                return (Images != null);
            }
        }

        public int NumberOfImages
        {
            get
            {
                if (!HasImages)
                {
                    return 0;
                }

                // Null slots are not counted, so [a, null, b] gives 2. A list that VehicleList has
                // overwritten with nulls gives 0 while HasImages stays true.
                return Images.Where(item => (item != null)).Count();
            }
        }

        public bool HasDecrypted
        {
            get
            {
                return (Decrypted != null);
            }
        }

        public bool IsObsolete(UnixTime ut)
        {
            // True when CreationTime equals or precedes ut, so an entry created exactly at ut is
            // already obsolete.
            return (CreationTime.CompareTo(ut) <= 0);
        }

        internal Vehicle(String id, UnixTime creationTime, byte[] encrypted, byte[] security,
                         byte[] decrypted, byte[] thumbnail, List<byte[]> images, string cardnumber, VehicleId vehicleId)
        {
            Id = new RideId(id);
            CreationTime = creationTime;
            Encrypted = encrypted;
            Decrypted = decrypted;
            Security = security;
            Thumbnail = thumbnail;
            Images = images;
            CardNumber = cardnumber;
            VehicleID = vehicleId;
        }

        /// <summary>
        /// Byte arrays are cloned one level deep, so changing the copy's arrays does not touch the
        /// source. CardNumber and the VehicleId reference are shared.
        /// </summary>
        internal Vehicle(Vehicle vehicle)
            : this(vehicle.Id.ToString(),
                   new UnixTime(vehicle.CreationTime),
                   (byte[])vehicle.Encrypted?.Clone(),
                   (byte[])vehicle.Security?.Clone(),
                   (byte[])vehicle.Decrypted?.Clone(),
                   (byte[])vehicle.Thumbnail?.Clone(),
                   null,
                   vehicle.CardNumber,
                   vehicle.VehicleID)
        {
            // Images is passed as null to the chained constructor and rebuilt here. Each array is
            // cloned, null elements stay null, and a null list stays null.
            this.Images = vehicle.Images?.Select(b => (byte[])b?.Clone()).ToList();
        }

        /// <summary>
        /// Decrypted, Thumbnail, Images, CardNumber and VehicleIdentity are optional and stay null
        /// unless set before Build.
        /// </summary>
        public class Builder
        {
            private readonly string id;
            private readonly UnixTime creationTime;
            private readonly byte[] encrypted;
            private readonly byte[] security;
            public byte[] Decrypted;
            public byte[] Thumbnail;
            public List<byte[]> Images;
            private string cardNumber;
            private VehicleId vid;

            public string CardNumber
            {
                get { return cardNumber; }
                set { cardNumber = value; }
            }

            public VehicleId VehicleIdentity
            {
                get { return vid; }
                set { vid = value; }
            }

            public Builder(string id, UnixTime creationTime, byte[] encrypted, byte[] security)
            {
                this.id = id;
                this.creationTime = creationTime;
                this.encrypted = encrypted;
                this.security = security;
            }

            public Vehicle Build()
            {
                // Arrays and the list are passed by reference, so changing them after Build also
                // changes the built Vehicle.
                return new Vehicle(id, creationTime, encrypted, security, Decrypted, Thumbnail, Images, cardNumber, vid);
            }

        }
        public class VehicleId
        {
            public readonly String VRN;
            public readonly String CountryCode;
                public VehicleId(string countryCode, string VRN)
            {
                this.CountryCode = countryCode;
                this.VRN = VRN;
            }
        }
    }
}
