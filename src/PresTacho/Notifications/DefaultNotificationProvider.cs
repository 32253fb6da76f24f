/*
 * Maps each sound-set name to a factory that builds a TonePlayer from fixed alert and stop tone
 * lists. Each lookup creates a fresh player, and a caller-given default is returned when the name
 * is null or unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PresTacho.Notifications
{
    /// <summary>
    /// The program's built-in sound sets, made of tones (frequency in Hz, length in ms; 0 Hz is a pause).
    /// </summary>
    public class DefaultNotificationProvider : INotificationProvider
    {
        /// <summary>
        /// Keys are matched case-sensitively by the dictionary's default comparer.
        /// </summary>
        private static readonly Dictionary<string, Func<INotificationPlayer>> Players = new Dictionary<string, Func<INotificationPlayer>>
        {
            {
                "Beep", () => new TonePlayer("Beep",
                    new[] { Tuple.Create(880, 150), Tuple.Create(0, 100), Tuple.Create(880, 150) },
                    new[] { Tuple.Create(660, 400), Tuple.Create(0, 150), Tuple.Create(660, 400), Tuple.Create(0, 150), Tuple.Create(660, 400) })
            },
            {
                "Siren", () => new TonePlayer("Siren",
                    new[] { Tuple.Create(1000, 300) },
                    new[] { Tuple.Create(600, 300), Tuple.Create(900, 300), Tuple.Create(600, 300), Tuple.Create(900, 300) })
            },
        };

        public IEnumerable<string> AllPlayers
        {
            // Returns a copied list, so callers cannot change the key set through it.
            get { return Players.Keys.ToList(); }
        }

        public INotificationPlayer GetNotificationPlayer(string name)
        {
            return GetNotificationPlayer(name, null);
        }

        public INotificationPlayer GetNotificationPlayer(string name, INotificationPlayer defaultPlayer)
        {
            Func<INotificationPlayer> create;
            // The null check comes first because TryGetValue throws on a null key.
            if (name != null && Players.TryGetValue(name, out create))
            {
                return create();
            }
            return defaultPlayer;
        }
    }
}
