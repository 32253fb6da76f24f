using Almero.Reader.Cards;

namespace PresTacho.Controls
{
    /// <summary>
    /// What <see cref="SessionForwarder"/> uses of the <see cref="DownloadService"/>.
    /// </summary>
    internal interface ISessionController
    {
        void SetHistoryMinutes(int value);

        CardIdentification GetCardIdentification();

        void SetSleep(int value);
    }
}
