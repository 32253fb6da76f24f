/*
 * Pairs a card identification with an application identification, in two fields fixed by the
 * constructor.
 */
namespace Almero.Reader.Cards
{
    public class Authority
    {
        public readonly CardIdentification CardId;
        public readonly ApplicationIdentification AppId;

        public Authority(CardIdentification cardId, ApplicationIdentification appId)
        {
            CardId = cardId;
            AppId = appId;
        }
    }
}
