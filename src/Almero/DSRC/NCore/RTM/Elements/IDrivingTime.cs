namespace Almero.DSRC.NCore.RTM.Elements
{
    /// Defines interface for a driving time object
    public interface IDrivingTime
    {
        /// Flag if the element contains a valid object (implies that the other methods are valid, too)
        /// @return True if the element is valid
        bool IsAvailable { get; }

        /// Flag if the time passed correctly
        /// @return True if the time has passed
        bool IsValid { get; }

        /// Fast access to the underlying value
        /// @return the underlying value
        int RawValue
        { get; }
    }
}
