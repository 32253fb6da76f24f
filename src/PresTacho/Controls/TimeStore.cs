using Almero.Utils.Time;

namespace PresTacho.Controls
{
    /// <summary>
    /// Keeps the server time of the last clock synchronisation; vehicles passed before it are skipped.
    /// </summary>
    internal class TimeStore
    {
        private readonly object sync = new object();
        private UnixTime time;

        public void Update(UnixTime value)
        {
            // The lock makes the latest value visible to reading threads.
            lock (sync)
            {
                time = value;
            }
        }

        /// <summary>
        /// Returns false until the first Update, or after Update with null.
        /// </summary>
        public bool TryGetTime(out UnixTime value)
        {
            lock (sync)
            {
                value = time;
                return !ReferenceEquals(value, null);
            }
        }

        public bool HasTime()
        {
            lock (sync)
            {
                return !ReferenceEquals(time, null);
            }
        }
    }
}
