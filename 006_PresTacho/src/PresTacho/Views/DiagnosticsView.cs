using System;
using System.Drawing;
using System.Windows.Forms;
using App.Strings2;
using Almero.Quick;
using PresTacho.Controls;
using PresTacho.Models;

namespace PresTacho
{
    using Strings = PresTacho.LanGen.Strings;

    /// <summary>
    /// Diagnostics screen (route 95): counters, attempts and server version.
    /// </summary>
    internal class DiagnosticsView : UserControl
    {
        private readonly Navigator navigator;
        private readonly DownloadService service;
        private readonly NavigationState state;
        private readonly Label countersLabel = new Label();
        private readonly ListBox attemptsList = new ListBox();
        private readonly Button backButton = new Button();

        public DiagnosticsView(Navigator navigator, DownloadService service, NavigationState state)
        {
            this.navigator = navigator;
            this.service = service;
            this.state = state;
            InitializeComponent();
            backButton.Click += (s, e) => navigator.OpenRoute(StringTable.GetString93());
            ParentChanged += (s, e) => ShowValues();
        }

        private void ShowValues()
        {
            if (Parent == null)
            {
                return;
            }
            CounterSet counters = service.GetCounters();
            countersLabel.Text = string.Join(Environment.NewLine,
                Strings.DecryptedDataReport + " " + counters.SuccessCount,
                Strings.InvalidDecryptedLabel + " " + counters.FailedCount,
                Strings.InvalidValueLabel + " " + counters.InvalidCount,
                Strings.VersionPLCLabel + " " + service.GetAppInfo()?.Version);
            attemptsList.Items.Clear();
            foreach (AttemptTracker.Attempt attempt in service.GetAttempts())
            {
                attemptsList.Items.Add((attempt.Invalid ? Strings.InvalidValueLabel : Strings.InvalidDecryptedLabel) + " #" + attempt.Index + "  " + ((DateTime)attempt.Time).ToLocalTime());
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            BackColor = Color.Gainsboro;
            Dock = DockStyle.Fill;
            countersLabel.Location = new Point(20, 20);
            countersLabel.AutoSize = true;
            countersLabel.Font = new Font(Font.FontFamily, 12F);
            attemptsList.Location = new Point(20, 140);
            attemptsList.Size = new Size(400, 250);
            backButton.Text = Strings.CloseLabel;
            backButton.Location = new Point(20, 400);
            backButton.AutoSize = true;
            Controls.Add(countersLabel);
            Controls.Add(attemptsList);
            Controls.Add(backButton);
            Name = nameof(DiagnosticsView);
            ResumeLayout(false);
        }
    }
}
