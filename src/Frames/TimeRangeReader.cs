/*
 * Reads the start time from a ListVehicles payload. Exactly four bytes are big-endian seconds; any
 * other length is read as one 48-bit big-endian number from six bytes, and Format reports which
 * form was found.
 */
namespace Frames
{
	internal class TimeRangeReader
	{
		private readonly byte[] _data;

		public TimeRangeReader(byte[] data)
		{
			_data = data;
		}
		public Almero.Utils.Time.UnixTime Timestamp
		{
			get
			{
				var unixTimeSeconds = Almero.Utils.Utils.GetU32Be(_data, 0);
				if (_data.Length == 4) return new Almero.Utils.Time.UnixTime(unixTimeSeconds);
				var unixTimeMilliseconds = Almero.Utils.Utils.GetU16Be(_data, 4);
				return new Almero.Utils.Time.UnixTime(((ulong)unixTimeSeconds <<16) | unixTimeMilliseconds);
			}
		}

		public TimestampFormat Format =>
				_data.Length == 4 ? TimestampFormat.Seconds : TimestampFormat.Milliseconds;
	}
}
