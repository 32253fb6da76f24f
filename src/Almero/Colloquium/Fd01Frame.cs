using System.Collections.Generic;
using System.Linq;

namespace Almero.Colloquium
{
	/// <summary>
	/// Фрейм fd01.
	/// </summary>
	internal class Fd01Frame : Frame
	{
		/// <summary>
		/// 	Кодирование фрейма.
		/// </summary>
		/// <returns>Закодированный фрейм в пакет байт.</returns>
		public byte[] Build()
		{
			// Layout: 2-byte prefix, 4-byte big-endian payload length, payload, 2-byte suffix. A
			// 3-byte payload gives 2 + 4 + 3 + 2 = 11 bytes.
			return new List<IEnumerable<byte>>
				{
					PREFIX,
					Utils.SetU32Be((uint)(Bytes?.Count() ?? 0)),
					Bytes,
					SUFFIX,
				}
				.SelectMany(e => e)
				.ToArray();
		}

		/// <summary>
		/// Выделить полезную нагрузку во фрейме.
		/// </summary>
		/// <param name="data">Буфер закодированного фрейма.</param>
		/// <param name="offset">Смещениие фрейма в буфере.</param>
		/// <param name="length">Длина фрейма.</param>
		/// <returns></returns>
		public static Fd01Frame Build(byte[] data, int offset, int length)
		{
			var frame = new Fd01Frame
				{
					IsCorrect = false,
					Bytes = null
				};
			// A buffer too short for the index reads throws here. The frame is then returned as
			// built so far: not correct, and pending if the prefix matched.
			try
			{
				if (data[offset] == PREFIX[0] && data[offset + 1] == PREFIX[1])
				{
					frame.IsPending = true;
					var dataLength = Utils.GetU32Be(data, offset + PREFIX.Length);
					// A 3-byte payload needs length of at least 11. Below that the frame stays
					// pending until more bytes arrive.
					if ((PREFIX.Length + 4 + dataLength + SUFFIX.Length) <= length)
					{
						var suffixOffset = offset + PREFIX.Length + 4 + dataLength;
						if (data[suffixOffset] == SUFFIX[0] && data[suffixOffset + 1] == SUFFIX[1])
						{
							// Bytes is a lazy view over data, so callers copy it with ToArray
							// before the buffer is reused.
							frame = new Fd01Frame
								{
									Bytes = data.Skip(offset + PREFIX.Length + 4).Take((int)dataLength),
									IsCorrect = true,
									IsPending = false,
								};
						}
					}
				}
			}
			catch {}
			return frame;
		}

		private static readonly byte[] PREFIX = {0x01, 0xfd};
		private static readonly byte[] SUFFIX = {0xfd, 0x01};
	}
}
