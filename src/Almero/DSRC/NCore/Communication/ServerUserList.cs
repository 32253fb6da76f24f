using System.Collections.Generic;
using NLog;

namespace Almero.DSRC.NCore.Communication
{
    /// <summary>
    /// The cards known to the server (INELO protocol).
    /// </summary>
    public class ServerUserList
    {
        public static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static ServerUserList Instance { get; } = new ServerUserList();

        /// <summary>
        /// Users are only ever appended, never removed, so an index from IndexOfCard or
        /// IndexOfSession stays valid for the indexer.
        /// </summary>
        private readonly List<ServerUser> users = new List<ServerUser>();

        /// <summary>
        /// While a super user holds the server, other clients are refused.
        /// </summary>
        public bool IsSuperUser { get; set; }

        public int Count
        {
            get { lock (users) { return users.Count; } }
        }

        public ServerUser this[int index]
        {
            get { lock (users) { return users[index]; } }
        }

        /// <summary>
        /// Index of the user holding this session, or -1.
        /// </summary>
        public int IndexOfSession(string sessionId)
        {
            // Users without a session hold empty text, so an empty id must not match them.
            if (string.IsNullOrEmpty(sessionId)) return -1;
            lock (users) { return users.FindIndex(user => user.SessionId == sessionId); }
        }

        /// <summary>
        /// Index of the user with this card, or -1.
        /// </summary>
        public int IndexOfCard(string cardId)
        {
            lock (users) { return users.FindIndex(user => user.CardId == cardId); }
        }

        /// <summary>
        /// There is no duplicate check. With two entries for one card, IndexOfCard finds the first.
        /// </summary>
        public void Add(ServerUser user)
        {
            lock (users) { users.Add(user); }
        }
    }
}
