/*
 * Passes UI actions on to the download session and the application shell: settings such as history
 * length and delay go to the session, the current card identification goes to the shell, and file
 * pages open through the navigator. Language changes are saved to the settings and then take
 * effect through an application restart.
 */
namespace PresTacho.Controls
{
    using System;
    using System.Windows.Forms;
    using App.Core;
    using App.Strings2;

    internal class SessionForwarder
    {
        private readonly AppShell shell;
        private readonly ISessionController session;

        /// <summary>
        /// The service is stored only through its ISessionController interface.
        /// </summary>
        public SessionForwarder(AppShell shell, DownloadService service)
        {
            this.shell = shell;
            this.session = service;
        }

        public void SetHistoryMinutes(int minutes)
        {
            this.session.SetHistoryMinutes(minutes);
        }

        /// <summary>
        /// The file name and size are passed as route arguments, in that order.
        /// </summary>
        public void OpenPage(string fileName, int fileSize)
        {
            this.shell.Navigator.OpenRoute(StringTable.GetString94(), new object[] { fileName, fileSize });
        }

        public void ShowCardIdentification()
        {
            this.shell.SetCardIdentification(this.session.GetCardIdentification());
        }

        internal void SetSleep(int sleep)
        {
            this.session.SetSleep(sleep);
        }

        internal void OnLanguageChanged(object sender, EventArgs args)
        {
            ImageEntry chosenLanguage;
            // A restart happens only when the dialog returns OK with a language that differs from
            // the current one.
            if (this.shell.ShowLanguageDialog(LanguageManager.GetLanguages(), out chosenLanguage) == DialogResult.OK && chosenLanguage != null && chosenLanguage != LanguageManager.GetCurrentLanguage())
            {
                // Set application culture.
                PresTacho.Properties.Settings.Default.ChosenAppLangIsoTwoLetter = chosenLanguage.GetKey();
                // Restart is required because it's not trivial to change localisation forms at run time ...
                Application.Restart();
            }
        }
    }
}
