using System;

namespace Almero.DSRC.NCore.Communication
{
    /// <summary>
    /// A client session on the server, opened with a card.
    /// </summary>
    public class Session
    {
        public Session(string cardId, DateTime expires)
        {
            SessionId = Guid.NewGuid();
            CardId = cardId;
            Expires = expires;
        }

        public Guid SessionId { get; }

        public string CardId { get; }

        /// <summary>
        /// The setter is internal so SessionResolver can push the expiry forward on each use.
        /// </summary>
        public DateTime Expires { get; internal set; }
    }
}
