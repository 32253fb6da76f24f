using Almero.Reader.Cards;

namespace PresTacho.Controls
{
    /// <summary>
    /// What <see cref="SessionForwarder"/> uses of the <see cref="DownloadService"/>.
    /// </summary>
    internal interface ISessionController
    {
        void SetRetryCount(int value);

        CardIdentification GetCardIdentification();

        void SetApplicationIndex(int value);
    }
}
