using System.Security.Cryptography;

namespace Almero.DSRC.NCore.Communication
{
    /// <summary>
    /// A card known to the server (INELO protocol) and its current session.
    /// </summary>
    public class ServerUser
    {
        /// <summary>
        /// One generator is shared by every user, so calls to it are serialized under its lock.
        /// </summary>
        private static readonly RandomNumberGenerator Random = RandomNumberGenerator.Create();

        public ServerUser(string cardId)
        {
            CardId = cardId;
            // Empty text means no open session. IndexOfSession never matches empty text, so a user
            // without a session cannot be found by session.
            SessionId = string.Empty;
        }

        public string CardId { get; }

        public string SessionId { get; private set; }

        public string Protocol { get; set; }

        /// <summary>
        /// Opens a new session and returns its id.
        /// </summary>
        public string Authenticate()
        {
            var bytes = new byte[4];
            lock (Random)
            {
                Random.GetBytes(bytes);
            }
            // Four random bytes read big-endian give the 32-bit session number, formatted with the
            // table's format string.
            SessionId = Almero.Utils.Utils.GetU32Be(bytes, 0).ToString(Strings.StringTable.GetString62());
            return SessionId;
        }

        public void SessionClear()
        {
            SessionId = string.Empty;
        }

        public string ToLog()
        {
            return CardId + Strings.StringTable.GetString64() + SessionId + Strings.StringTable.GetString64() + Protocol;
        }
    }
}
