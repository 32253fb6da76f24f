using System;
using System.Collections.Generic;
using System.Linq;
using NLog;

namespace Almero.DSRC.NCore.Communication
{
    /// <summary>
    /// The open sessions of the server: at most <c>limit</c> cards at a time, each session
    /// lives <c>lifetime</c> from its last use.
    /// </summary>
    public class SessionResolver
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly Dictionary<Guid, Session> sessions = new Dictionary<Guid, Session>();
        private readonly object mutex = new object();
        private readonly int limit;
        private readonly TimeSpan lifetime;

        public SessionResolver(int limit, TimeSpan lifetime)
        {
            this.limit = limit;
            this.lifetime = lifetime;
        }

        /// <summary>
        /// Opens a session for the card; an earlier session of the same card is closed.
        /// </summary>
        /// <exception cref="DrivingRecords.SessionException">the card limit is reached.</exception>
        public void RegisterNew(string cardId, out Session session)
        {
            lock (mutex)
            {
                // Expired sessions are dropped first so that they do not count against the limit.
                RemoveExpired();
                // The card's earlier sessions are removed before the limit check, so a card
                // logging in again at full capacity still gets in. Example: with limit 2 and cards
                // A and B open, A logging in again leaves one session, then opens a new one.
                // ToList is needed because the dictionary cannot change while it is being
                // enumerated.
                foreach (var id in sessions.Values.Where(s => s.CardId == cardId).Select(s => s.SessionId).ToList())
                {
                    sessions.Remove(id);
                }
                // A limit of zero or less refuses every card.
                if (sessions.Count >= limit)
                {
                    throw new DrivingRecords.SessionException(limit);
                }
                session = new Session(cardId, DateTime.UtcNow + lifetime);
                sessions.Add(session.SessionId, session);
                Logger.Info(Strings.StringTable.GetString65() + sessions.Count);
            }
        }

        /// <summary>
        /// Renews a live session; false when there is none with this id.
        /// </summary>
        public bool Extend(Guid sessionId)
        {
            lock (mutex)
            {
                // An expired session is removed here first, so it cannot be renewed.
                RemoveExpired();
                if (!sessions.TryGetValue(sessionId, out var session))
                {
                    return false;
                }
                session.Expires = DateTime.UtcNow + lifetime;
                return true;
            }
        }

        public void Unregister(Guid sessionId)
        {
            lock (mutex)
            {
                sessions.Remove(sessionId);
            }
        }

        public void Unregister(string sessionId)
        {
            // Text that is not a GUID is ignored without error.
            if (Guid.TryParse(sessionId, out var id))
            {
                Unregister(id);
            }
        }

        private void RemoveExpired()
        {
            var now = DateTime.UtcNow;
            // ToList is needed because the dictionary cannot change while it is being enumerated.
            // A session whose expiry equals now counts as expired.
            foreach (var session in sessions.Values.Where(s => s.Expires <= now).ToList())
            {
                Logger.Info(Strings.StringTable.GetString63() + session.SessionId);
                sessions.Remove(session.SessionId);
            }
        }
    }
}
