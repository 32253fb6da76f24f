using System;
using System.Linq;

namespace Almero.Colloquium
{
	/// <summary>
	/// Билдер фреймов.
	/// </summary>
	internal static class FrameBuilder
	{
		private static byte[] WrapFd01(byte[] data, int offset, int length)
		{
			// Copies the slice; Take stops at the array end, so an oversized length yields a
			// shorter payload instead of throwing.
			var frame = new Fd01Frame { Bytes = data.Skip(offset).Take(length).ToArray() };
			return frame.Build();
		}
		
		/// <summary>
		/// Обернуть пакет байтов в фрейм соответствующий типу с идентификатором frameId.
		/// </summary>
		/// <param name="frameId">Идентификатор типа фрейма.</param>
		/// <param name="data">Полезная нагрузка.</param>
		/// <returns>Закодированный фрейм в виде пакета байт.</returns>
		public static byte[] Wrap(string frameId, byte[] data) { return Wrap(frameId, data, 0, data.Length); }
		
		/// <summary>
		///  Обернуть пакет байтов data, начиная с offset на length байт во фрейм соответствующий типу
		///  с идентификатором frameId.
		/// </summary>
		/// <param name="frameId">Идентификатор типа фрейма.</param>
		/// <param name="data">Полезная нагрузка.</param>
		/// <param name="offset">Смещение в пакете data.</param>
		/// <param name="length">Длина полезной нагрузки.</param>
		/// <returns>Закодированный фрейм в виде пакета байт.</returns>
		public static byte[] Wrap(string frameId, byte[] data, int offset, int length)
		{
			// Ids match case-sensitively; an unknown or null id falls through to the
			// ArgumentException.
			switch (frameId)
			{
				case "fd01": return WrapFd01(data, offset, length);
				// No header is added: the payload slice is returned as is.
				case "dummy": return data.Skip(offset).Take(length).ToArray();
			}

			throw new ArgumentException($"Invalid frameId: {frameId}");
		}

		private static Frame UnwrapFd01(byte[] data, int offset, int length)
		{
			return Fd01Frame.Build(data, offset, length);
		}
		
		/// <summary>
		/// 	Выделить полезную нагрузку во фрейме соответствующем типу с идентификатором frameId.
		/// </summary>
		/// <param name="frameId">Идентификатор типа фрейма.</param>
		/// <param name="data">Буфер закодированного фрейма.</param>
		/// <returns></returns>
		public static Frame Unwrap(string frameId, byte[] data)
		{
			// A null data throws NullReferenceException here, before frameId is checked.
			return Unwrap(frameId, data, 0, data.Length);
		}
		
		/// <summary>
		/// 	Выделить полезную нагрузку во фрейме соответствующем типу с идентификатором frameId.
		/// </summary>
		/// <param name="frameId">Идентификатор типа фрейма.</param>
		/// <param name="data">Буфер закодированного фрейма.</param>
		/// <param name="offset">Смещениие фрейма в буфере.</param>
		/// <param name="length">Длина фрейма.</param>
		/// <returns></returns>
		public static Frame Unwrap(string frameId, byte[] data, int offset, int length)
		{
			switch (frameId)
			{
				// A plain Frame keeps IsCorrect true and IsPending false, so a dummy frame is
				// never broken.
				case "dummy": return new Frame{Bytes = data.Skip(offset).Take(length).ToArray()};
				case "fd01": return UnwrapFd01(data, offset, length);
			}

			throw new ArgumentException($"Invalid frameId: {frameId}");
		}
	}
}
