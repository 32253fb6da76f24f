using System.Collections.Generic;

namespace Almero.Colloquium
{
	/// <summary>
	/// Базовый класс для фреймов.
	/// </summary>
	internal class Frame
	{
		/// <summary>
		/// Фрейм ожидается для дальнейшей обработки.
		/// </summary>
		public bool IsPending { get; protected set; }
		
		/// <summary>
		///  Фрейм повреждён.
		/// </summary>
		public bool IsBroken => !IsPending && !IsCorrect;
		
		/// <summary>
		/// Полезная нагрузка.
		/// </summary>
		public IEnumerable<byte> Bytes { get; set; }
		
		/// <summary>
		/// Фрейм корректен. Полезная нагрузка соответствует фрейму.
		/// </summary>
		public bool IsCorrect { get; protected set; } = true;
	}
}
