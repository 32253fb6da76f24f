using System;
using Strings;

namespace DrivingRecords
{
    /// <summary>
    /// Thrown when a new session would exceed the card limit; Limit is the limit.
    /// </summary>
    public class SessionException : Exception
    {
        /// <summary>
        /// Set once in the constructor; the message text never includes this value.
        /// </summary>
        public int Limit { get; }

        public SessionException(int limit) : base(StringTable.GetString98())
        {
            Limit = limit;
        }
    }
}
