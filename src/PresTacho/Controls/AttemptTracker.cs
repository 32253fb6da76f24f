/*
 * Keeps a lock-guarded list of failed and invalid vehicle attempts. RecordInvalid and
 * RecordFailure append to it, GetAttempts hands out a snapshot, Reset logs each entry before
 * emptying the list, and Clear empties it without logging. Every access goes through the same
 * lock, so recording on one thread while another reads or resets is serialised.
 */
using System.Collections.Generic;
using Almero.Utils.Time;
using NLog;

namespace PresTacho.Controls
{
    /// <summary>
    /// Records the vehicles that could not be read (invalid data or a card failure) with their counter and time.
    /// </summary>
    internal class AttemptTracker
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly object sync = new object();
        private readonly List<Attempt> attempts = new List<Attempt>();

        /// <summary>
        /// Immutable entry: Invalid is true for invalid data and false for a card failure; Index
        /// and Time are kept exactly as given.
        /// </summary>
        internal class Attempt
        {
            public readonly bool Invalid;
            public readonly int Index;
            public readonly UnixTime Time;

            public Attempt(bool invalid, int index, UnixTime time)
            {
                Invalid = invalid;
                Index = index;
                Time = time;
            }
        }

        public void RecordInvalid(int index, UnixTime time)
        {
            Add(new Attempt(true, index, time));
        }

        public void RecordFailure(int index, UnixTime time)
        {
            Add(new Attempt(false, index, time));
        }

        private void Add(Attempt attempt)
        {
            lock (sync)
            {
                attempts.Add(attempt);
            }
        }

        /// <summary>
        /// Returns a copy taken under the lock, so the caller can iterate it while new attempts are
        /// still being added.
        /// </summary>
        public List<Attempt> GetAttempts()
        {
            lock (sync)
            {
                return new List<Attempt>(attempts);
            }
        }

        /// <summary>
        /// Writes the recorded attempts to the log and forgets them.
        /// </summary>
        public void Reset()
        {
            lock (sync)
            {
                foreach (Attempt attempt in attempts)
                {
                    Logger.Info("{0} vehicle #{1} at {2}", attempt.Invalid ? "Invalid" : "Failed", attempt.Index, attempt.Time);
                }
                attempts.Clear();
            }
        }

        public void Clear()
        {
            lock (sync)
            {
                attempts.Clear();
            }
        }
    }
}
