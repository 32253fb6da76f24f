/*
 * Frames a payload with a four-byte header and a one-byte trailer. The header is a magic byte plus
 * a 24-bit big-endian total length, and the trailer is the XOR of every preceding byte. The
 * Checksum helpers are also used by PerfectDriverProtocol for its inner reply checksum.
 */
namespace Frames
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	internal static class Checksum
	{
		public static Byte XorRange(IEnumerable<Byte> data, Int32 offset, Int32 size)
		{
			// Folds bytes with XOR starting from 0, so an empty range gives 0.
			return data.Skip(offset).Take(size).Aggregate((Byte)0, (x, y) => (x ^= y));
		}

		public static Byte Xor(IEnumerable<Byte> data)
		{
			return XorRange(data, 0, data.Count());
		}
	}

	internal class FrameCodec
	{
		private readonly Byte MAGIC = 0x50;

		protected Int32 HeaderLength
			=> 4;

		protected Int32 TrailerLength
			=> 1;

		protected Int32 FixedFrameLength
			=> 6;

		protected Boolean IsValidHeader(Byte[] data)
		{
			if (data == null)
			{
				throw new ArgumentNullException(Strings.StringTable.GetString90());
			}

			if (data.Length != HeaderLength)
			{
				throw new ArgumentException(string.Format(Strings.StringTable.GetString91(), HeaderLength));
			}

			return data[0] == MAGIC && ReadLength(data) > HeaderLength;
		}

		/// <summary>
		/// The total length counts the header and trailer; a 10-byte frame holds 5 payload bytes.
		/// </summary>
		protected Int32 ReadLength(Byte[] data)
			=> data[1] << 16 | data[2] << 8 | data[3];

		public Byte[] Unwrap(Byte[] data)
		{
			// Take stops at the array end, so an array shorter than its header length yields fewer
			// payload bytes.
			var length = ReadLength(data) - HeaderLength - TrailerLength;
			return data.Skip(HeaderLength).Take(length).ToArray();
		}

		public Byte[] Wrap(Byte[] data)
		{
			var length = HeaderLength + data.Length + TrailerLength;
			var packet = new Byte[length];
			packet[0] = MAGIC;
			packet[1] = (Byte)((length >> 16) & 0xff);
			packet[2] = (Byte)((length >> 8) & 0xff);
			packet[3] = (Byte)((length) & 0xff);
			data.CopyTo(packet, HeaderLength);
			// The checksum is computed while the last byte is still 0, so the XOR of the whole
			// finished frame is 0.
			packet[length - 1] = Checksum.Xor(packet);
			return packet;
		}

		protected Boolean HasValidChecksum(Byte[] data)
		{
			var crc8 = data.Last();
			return Checksum.XorRange(data, 0, data.Length - 1) == crc8;
		}
	}
}
