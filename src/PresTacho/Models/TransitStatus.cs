namespace PresTacho.Models
{
    /// <summary>
    /// Outcome of the check of a vehicle's RTM data (also the index of its indicator image).
    /// </summary>
    public enum TransitStatus
    {
        /// <summary>
        /// These numbers double as indicator image indices, so keep them stable when reordering.
        /// </summary>
        PASS = 0,
        ALERT = 1,
        STOP = 2,
        UNKNOWN = 3
    }
}
