namespace PresTacho.Notifications
{
    /// <summary>
    /// A sound set: one sound for an ALERT vehicle and one for a STOP vehicle.
    /// </summary>
    public interface INotificationPlayer
    {
        string Name { get; }

        void Load();

        void PlayAlert();

        void PlayStop();

        /// <summary>
        /// Silences both sounds of the set.
        /// </summary>
        void Stop();
    }
}
