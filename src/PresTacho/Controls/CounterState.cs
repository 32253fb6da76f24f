namespace PresTacho.Controls
{
    /// <summary>
    /// Counts of the vehicles processed in the session.
    /// </summary>
    internal interface CounterSet
    {
        int InvalidCount { get; }

        int FailedCount { get; }

        int SuccessCount { get; }
    }

    /// <summary>
    /// Mutable counters behind the read-only CounterSet. DownloadService increments them and
    /// replaces the instance for each session.
    /// </summary>
    internal class CounterState : CounterSet
    {
        public int InvalidCount { get; set; }

        public int FailedCount { get; set; }

        public int SuccessCount { get; set; }
    }
}
