/*
 * Parses the byte string of a DSRC request as a sequence of tag-length-value objects, keeps the
 * first encrypted and first security object, and splits the 16-byte security object into time,
 * counter, serial number and key version. ReadBigEndian turns the multi-byte fields into numbers
 * and is shared with ExtendedSerialNumber, which decodes the 8-byte serial part. Input that lacks
 * an object or is too short for a stated length makes the constructor throw ArgumentException.
 */
using System;
using System.Linq;

namespace Almero.DSRC.Interface
{
    /// <summary>
    /// The DSRC request of a vehicle as it is handed to the card: the encrypted RTM data object (tag 87)
    /// and the DSRC security data object (tag 81: time 4, counter 3, VU serial number 8, key version 1).
    /// </summary>
    public class RTM
    {
        private const byte EncryptedTag = 0x87;
        private const byte SecurityTag = 0x81;
        private const int SecurityLength = 16;

        public string EncryptedData { get; private set; }

        public string SecurityData { get; private set; }

        public DateTime CurrentDateTime { get; private set; }

        public uint Counter { get; private set; }

        public ExtendedSerialNumber VUSerialNumber { get; private set; }

        public byte MasterKeyVersion { get; private set; }

        public RTM(byte[] data)
        {
            byte[] encrypted = null;
            byte[] security = null;
            int position = 0;
            while (position < data.Length)
            {
                byte tag = data[position++];
                int length = data[position++];
                // Lengths follow the BER form: 0x81 means one length byte follows, 0x82 two
                // big-endian ones, so 82 01 10 gives 272.
                if (length == 0x81)
                {
                    length = data[position++];
                }
                else if (length == 0x82)
                {
                    length = (data[position] << 8) | data[position + 1];
                    position += 2;
                }
                if (position + length > data.Length)
                {
                    throw new ArgumentException("The DSRC data object is shorter than its length.", nameof(data));
                }
                byte[] value = data.Skip(position).Take(length).ToArray();
                position += length;
                // Objects with other tags are skipped, and a repeated tag keeps its first value.
                if (tag == EncryptedTag && encrypted == null)
                {
                    encrypted = value;
                }
                else if (tag == SecurityTag && security == null)
                {
                    security = value;
                }
            }
            // Both objects must be present and the security one exactly 16 bytes, since the reads
            // below index up to byte 15.
            if (encrypted == null || security == null || security.Length != SecurityLength)
            {
                throw new ArgumentException("The DSRC request lacks its encrypted or security data object.", nameof(data));
            }
            EncryptedData = Almero.Utils.Hex.ToString(encrypted);
            SecurityData = Almero.Utils.Hex.ToString(security);
            // Bytes 0 to 3 are Unix seconds, converted to a UTC DateTime.
            CurrentDateTime = DateTimeOffset.FromUnixTimeSeconds(ReadBigEndian(security, 0, 4)).UtcDateTime;
            Counter = ReadBigEndian(security, 4, 3);
            VUSerialNumber = new ExtendedSerialNumber(security.Skip(7).Take(8).ToArray());
            MasterKeyVersion = security[15];
        }

        internal static uint ReadBigEndian(byte[] data, int offset, int count)
        {
            uint value = 0;
            for (int i = 0; i < count; i++)
            {
                // Each byte shifts the total left by 8 bits, so bytes 01 02 03 with count 3 give
                // 0x010203 = 66051.
                value = (value << 8) | data[offset + i];
            }
            return value;
        }
    }

    /// <summary>
    /// ExtendedSerialNumber of the vehicle unit: serial number 4, month and year 2 (BCD MMYY), type 1, manufacturer code 1.
    /// </summary>
    public class ExtendedSerialNumber
    {
        public uint SerialNumber { get; private set; }

        public string MonthYear { get; private set; }

        public ManufacturerCode ManufacturerCode { get; private set; }

        public ExtendedSerialNumber(byte[] data)
        {
            // Expects at least 8 bytes; the type byte at index 6 is not read.
            SerialNumber = RTM.ReadBigEndian(data, 0, 4);
            // A BCD byte printed as two hex digits shows its two decimal digits, so 0x12 becomes
            // "12".
            MonthYear = string.Format("{0:X2}/{1:X2}", data[4], data[5]);
            ManufacturerCode = new ManufacturerCode(data[7]);
        }
    }
}
