using System;
using Strings;

namespace DrivingRecords
{
    /// <summary>
    /// Thrown when a new session would exceed the card limit; EP is the limit.
    /// </summary>
    public class SessionException : Exception
    {
        public int EP { get; }

        public SessionException(int limit) : base(StringTable.GetString98())
        {
            EP = limit;
        }
    }
}
