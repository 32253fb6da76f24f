using System;

namespace Almero.Utils.Time
{
    /// <summary>
    ///   A point in time (UTC) counted in milliseconds since 1970-01-01.
    /// </summary>
    public class UnixTime : IComparable<UnixTime>, IComparable
    {
        private static readonly DateTime Origin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static readonly UnixTime EPOCH = new UnixTime(0u);

        /// <summary>
        /// Max is uint.MaxValue seconds, 4294967295000 ms; the ulong constructor can go past it.
        /// </summary>
        public static readonly UnixTime Max = new UnixTime(uint.MaxValue);

        public static UnixTime UtcNow
        {
            get { return new UnixTime(DateTime.UtcNow); }
        }

        private readonly ulong _milliseconds;

        public UnixTime(uint seconds)
        {
            // Widened to ulong before multiplying, so uint.MaxValue seconds does not overflow.
            _milliseconds = (ulong) seconds * 1000;
        }

        public UnixTime(ulong milliseconds)
        {
            _milliseconds = milliseconds;
        }

        public UnixTime(UnixTime other)
        {
            _milliseconds = other._milliseconds;
        }

        public UnixTime(DateTime time)
        {
            // Unspecified times are taken as UTC unchanged; only Local is converted.
            if (time.Kind == DateTimeKind.Local) time = time.ToUniversalTime();
            // Times before 1970 clamp to EPOCH; sub-millisecond ticks are dropped.
            _milliseconds = (ulong) Math.Max(0L, (time.Ticks - Origin.Ticks) / TimeSpan.TicksPerMillisecond);
        }

        public uint TotalSeconds
        {
            // Truncates, e.g. 1999 ms gives 1 s.
            get { return (uint) (_milliseconds / 1000); }
        }

        public ulong TotalMilliseconds
        {
            get { return _milliseconds; }
        }

        public int Millisecond
        {
            get { return (int) (_milliseconds % 1000); }
        }

        public DateTime AsDateTime()
        {
            return Origin.AddMilliseconds(_milliseconds);
        }

        public static explicit operator DateTime(UnixTime time)
        {
            return time.AsDateTime();
        }

        public TimeSpan Subtract(UnixTime other)
        {
            // Negative when other is later.
            return TimeSpan.FromMilliseconds((double) ((long) _milliseconds - (long) other._milliseconds));
        }

        public UnixTime AddYears(int years)
        {
            // Goes through DateTime, so a result before 1970 clamps to EPOCH.
            return new UnixTime(AsDateTime().AddYears(years));
        }

        public UnixTime AddHours(double hours)
        {
            return new UnixTime(AsDateTime().AddHours(hours));
        }

        public UnixTime AddMinutes(double minutes)
        {
            return new UnixTime(AsDateTime().AddMinutes(minutes));
        }

        public bool IsBefore(UnixTime other)
        {
            return _milliseconds < other._milliseconds;
        }

        public bool IsAfter(UnixTime other)
        {
            return _milliseconds > other._milliseconds;
        }

        public int CompareTo(UnixTime other)
        {
            // A null argument sorts before any instance.
            return ReferenceEquals(other, null) ? 1 : _milliseconds.CompareTo(other._milliseconds);
        }

        int IComparable.CompareTo(object obj)
        {
            // A non-UnixTime argument is treated as null and returns 1 rather than throwing.
            return CompareTo(obj as UnixTime);
        }

        public override bool Equals(object obj)
        {
            var other = obj as UnixTime;
            return !ReferenceEquals(other, null) && other._milliseconds == _milliseconds;
        }

        public override int GetHashCode()
        {
            return _milliseconds.GetHashCode();
        }

        public static bool operator ==(UnixTime a, UnixTime b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(UnixTime a, UnixTime b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return ToString("yyyy-MM-dd HH:mm:ss");
        }

        public string ToString(string format)
        {
            return AsDateTime().ToString(format);
        }
    }
}
