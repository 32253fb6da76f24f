/*
 * Converts between uint and four big-endian bytes, as used for frame length fields.
 */
namespace Almero.Colloquium
{
	/// <summary>
	///   Вспомогательные функции для работы с фреймами.
	/// </summary>
	public static class Utils
	{
		public static uint GetU32Be(byte[] array, int offset)
		{
			// Bytes 00 00 01 02 give 258; SetU32Be(258) returns the same four bytes.
			var shift0 = (uint) (array[offset] << 24) & 0xff000000;
			var shift1 = ((uint) array[offset + 1] << 16) & 0x00ff0000;
			var shift2 = ((uint) array[offset + 2] << 8) & 0x0000ff00;
			var shift3 = ((uint) array[offset + 3]) & 0x000000ff;
			return shift0 | shift1 | shift2 | shift3;
		}

		public static byte[] SetU32Be(uint value)
		{
			var shift0 = (byte) ((value >> 24) & 0xff);
			var shift1 = (byte) ((value >> 16) & 0xff);
			var shift2 = (byte) ((value >> 8) & 0xff);
			var shift3 = (byte) (value & 0xff);

			return new[] {shift0, shift1, shift2, shift3};
		}
	}
}
