using System.Collections.Generic;

namespace PresTacho.Notifications
{
    /// <summary>
    /// Offers the sound sets by name.
    /// </summary>
    public interface INotificationProvider
    {
        IEnumerable<string> AllPlayers { get; }

        INotificationPlayer GetNotificationPlayer(string name);

        /// <summary>
        /// The overload with a fallback set for a name that is not offered.
        /// </summary>
        INotificationPlayer GetNotificationPlayer(string name, INotificationPlayer defaultPlayer);
    }
}
