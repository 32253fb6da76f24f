using System.Collections.Generic;
using System.Windows.Forms;
using Almero.Quick;
using Almero.Reader.Cards;
using App.Core;

namespace PresTacho.Controls
{
    /// <summary>
    /// The start screen as <see cref="SessionForwarder"/> drives it.
    /// </summary>
    internal interface AppShell
    {
        Navigator Navigator { get; }

        void SetCardIdentification(CardIdentification cardIdentification);

        /// <summary>
        /// In ConfigView, chosenLanguage is assigned even when the dialog is cancelled, so check
        /// the result before using it.
        /// </summary>
        DialogResult ShowLanguageDialog(List<ImageEntry> languages, out ImageEntry chosenLanguage);
    }
}
