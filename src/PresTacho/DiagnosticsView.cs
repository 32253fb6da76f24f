/*
 * Shows a snapshot of the session each time the control is placed into a parent: the three
 * counters with their sum, the application version, and one list row per recorded attempt. All
 * data is read from the DownloadService at that moment, and nothing refreshes while the screen
 * stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almero.Quick;
using App.Strings2;
using PresTacho.Controls;
using PresTacho.Models;

namespace PresTacho
{
    using Strings = PresTacho.LanGen.Strings;

    /// <summary>
    /// Diagnostics (route 95, opened from the monitoring screen): the session's counters of read, failed and
    /// invalid vehicles, the recorded failed/invalid attempts and the server version.
    /// </summary>
    internal class DiagnosticsView : UserControl
    {
        private readonly DownloadService service;
        private readonly NavigationState state;

        private Label countersLabel;
        private Label versionLabel;
        private ListView attemptsList;
        private Button backButton;

        public Navigator Navigator { get; private set; }

        public DiagnosticsView(Navigator navigator, DownloadService service, NavigationState state)
        {
            Navigator = navigator;
            this.service = service;
            this.state = state;
            InitializeComponent();
            backButton.Text = Strings.CloseLabel;
            backButton.Click += (s, e) => Navigator.OpenRoute(StringTable.GetString93());
        }

        /// <summary>
        /// Runs on both attach and detach; only an attach, where Parent is set, rebuilds the
        /// contents.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
            {
                ShowDiagnostics();
            }
        }

        private void ShowDiagnostics()
        {
            CounterSet counters = service.GetCounters();
            // The total is the sum of the three counts, e.g. read 10, failed 2 and invalid 1 give
            // 13.
            countersLabel.Text = string.Format("{0} {1}   (read: {2}, failed: {3}, invalid: {4})", Strings.TotalVehiclesLabel, counters.SuccessCount + counters.FailedCount + counters.InvalidCount, counters.SuccessCount, counters.FailedCount, counters.InvalidCount);
            // Falls back to the not-available text when either the app info or its version is
            // null.
            versionLabel.Text = Strings.VersionPLCLabel + " " + (service.GetAppInfo()?.Version?.ToString() ?? Strings.NotAvailableLabel);
            // BeginUpdate/EndUpdate hold repainting until every row has been rebuilt.
            attemptsList.BeginUpdate();
            attemptsList.Items.Clear();
            foreach (AttemptTracker.Attempt attempt in service.GetAttempts())
            {
                // Three cells in column order: kind, counter and local time.
                attemptsList.Items.Add(new ListViewItem(new[] { attempt.Invalid ? "Invalid" : "Failed", attempt.Index.ToString(), ((DateTime)attempt.Time).ToLocalTime().ToString() }));
            }
            attemptsList.EndUpdate();
        }

        private void InitializeComponent()
        {
            countersLabel = new Label();
            versionLabel = new Label();
            attemptsList = new ListView();
            backButton = new Button();
            SuspendLayout();
            countersLabel.AutoSize = true;
            countersLabel.Font = new Font(StringTable.GetString156(), 14.25F);
            countersLabel.Location = new Point(20, 20);
            versionLabel.AutoSize = true;
            versionLabel.Location = new Point(20, 55);
            attemptsList.Location = new Point(20, 85);
            attemptsList.Size = new Size(500, 300);
            attemptsList.View = View.Details;
            attemptsList.FullRowSelect = true;
            attemptsList.Columns.Add("Attempt", 100);
            attemptsList.Columns.Add("#", 80);
            attemptsList.Columns.Add(Strings.CurrentDate, 200);
            backButton.AutoSize = true;
            backButton.Location = new Point(20, 400);
            Controls.Add(countersLabel);
            Controls.Add(versionLabel);
            Controls.Add(attemptsList);
            Controls.Add(backButton);
            BackColor = Color.Gainsboro;
            Dock = DockStyle.Fill;
            Name = "DiagnosticsView";
            Size = new Size(780, 480);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
