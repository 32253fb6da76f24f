/*
 * Runs the monitoring session. When the control is shown with a connected client, it starts the
 * VehicleDownloader and a one-shot timer that calls Poll. Poll polls vehicles, drops old readings,
 * refreshes the card label and re-arms the timer while the session flag stays set. The
 * ApplicationHost members can run off the UI thread, since Poll runs on the timer's pool thread,
 * so they go through ThreadSafe helpers or BeginInvoke. Leaving, a refused session or a reached
 * session limit stops the timer and suspends the downloader; leaving and the limit also navigate
 * away and close the downloader on a pool thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Almero.DSRC.NCore.RTM;
using Almero.Quick;
using Almero.Utils.Time;
using App.Strings2;
using NLog;
using PresTacho.Controls;
using PresTacho.Models;
using PresTacho.Properties;
using PresTacho.Views.Main;
using PresTacho.Views.Main.Controls;

namespace PresTacho
{
    using Strings = PresTacho.LanGen.Strings;

    /// <summary>
    /// The monitoring screen (route 93) and the host of <see cref="VehicleDownloader"/>: polls the server,
    /// lists the vehicles, shows the selected one's RTM values, sounds, images, reports, limits and transit maps.
    /// </summary>
    internal class StatusView : UserControl, ApplicationHost
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly DownloadService service;
        private readonly VehicleDownloader downloader;
        /// <summary>
        /// AutoReset is false, so each Start gives exactly one Elapsed. Poll re-arms the timer when
        /// it finishes, so polls never overlap and the interval counts from the end of the previous
        /// poll.
        /// </summary>
        private readonly System.Timers.Timer pollTimer = new System.Timers.Timer() { AutoReset = false };
        private readonly ImageViewerForm imageViewer = new ImageViewerForm();
        private readonly ToolTip toolTip = new ToolTip();
        /// <summary>
        /// Set by StartSession and cleared by StopSession; it keeps OnParentChanged from starting a
        /// second session and Poll from re-arming after a stop.
        /// </summary>
        private bool sessionActive;

        private Panel topPanel;
        private TransitSoundIndicator soundIndicator;
        private Label antennaLabel;
        private Label cardLabel;
        private Label versionLabel;
        private Label countLabel;
        private FlowLayoutPanel buttonPanel;
        private Button filterButton;
        private Button skipHistoryButton;
        private Button exportButton;
        private Button diagnosticsButton;
        private Button closeButton;
        private VehicleGridView vehicleGridView;
        private RtmListView rtmListView;

        public Navigator Navigator { get; private set; }

        /// <summary>
        /// The lambdas below read downloader, which is assigned last; they only run on later
        /// events, by which time it is set.
        /// </summary>
        public StatusView(Navigator navigator, DownloadService service)
        {
            Navigator = navigator;
            this.service = service;
            InitializeComponent();
            soundIndicator.OkIcon = Resources.ListOk;
            soundIndicator.AlertIcon = Resources.ListAlert;
            soundIndicator.StopIcon = Resources.ListStop;
            filterButton.Text = Strings.FilterValueLabel;
            toolTip.SetToolTip(filterButton, Strings.FilterButtonSelectorTooltip);
            skipHistoryButton.Text = Strings.MFPreselectionSkipHistoryBtn;
            exportButton.Text = Strings.Raport;
            diagnosticsButton.Text = Strings.MFMainTabControlPage2Name;
            closeButton.Text = Strings.CloseLabel;
            imageViewer.OnSave = () => service.SaveImages();
            // Selecting a row shows that reading's RTM values, activating it opens its images, and
            // confirming it queues it as a record.
            vehicleGridView.AddItemSelected(reading => rtmListView.ElementSet = reading);
            vehicleGridView.AddItemActivated(OpenImages);
            vehicleGridView.mainGrid.MouseDown += (s, e) => vehicleGridView.mainGrid.Focus();
            vehicleGridView.AddItemConfirmed(reading => downloader.QueueRecord(reading));
            rtmListView.OnFilterLevelChange += (level, index) => downloader.SetFilterLevel(level, index);
            filterButton.Click += (s, e) => EditLimits();
            skipHistoryButton.Click += (s, e) => downloader.Refresh();
            // the maps go to the dump folder of the day
            exportButton.Click += (s, e) => Task.Run(service.ExportTransitMaps).ContinueWith(task => ShowMessage(task.IsFaulted ? task.Exception.GetBaseException().Message
                : Path.Combine(service.GetTransitDirectory(), UnixTime.UtcNow.ToString(StringTable.GetString589())), Strings.Raport, task.IsFaulted ? MessageBoxIcon.Warning : MessageBoxIcon.Information));
            diagnosticsButton.Click += (s, e) => Navigator.OpenRoute(StringTable.GetString95());
            closeButton.Click += (s, e) => LeaveSession();
            // Elapsed runs on a thread-pool thread because the timer has no SynchronizingObject,
            // so Poll and everything it calls run off the UI thread.
            pollTimer.Elapsed += (s, e) => Poll();
            downloader = new VehicleDownloader(this, service);
        }

        /// <summary>
        /// The session starts when the navigator shows this screen after a connection.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Starts only when the control is attached, no session is active and the client is
            // connected; detaching does not stop the session.
            if (Parent != null && !sessionActive && service.IsClientConnected())
            {
                StartSession();
            }
        }

        private void StartSession()
        {
            // The flag is set before the timer starts, because Poll returns at once while the flag
            // is false.
            sessionActive = true;
            downloader.Start();
            downloader.SubscribeSelection();
            downloader.PublishSettings();
            rtmListView.Limits = ToMonitorLimits(service.GetLimiter());
            versionLabel.Text = Strings.VersionPLCLabel + " " + service.GetAppInfo()?.Version;
            UpdateCard();
            // Clamped to at least 1 ms because System.Timers.Timer rejects an interval of zero or
            // less; a sleep of 0 becomes 1.
            pollTimer.Interval = Math.Max(service.GetSleep(), 1);
            pollTimer.Start();
        }

        private void Poll()
        {
            if (!sessionActive)
            {
                return;
            }
            downloader.PollVehicles();
            downloader.RemoveOldReadings();
            UpdateCard();
            // Rechecked because StopSession may run on the UI thread while this poll is working;
            // without the check, a stopped session would be re-armed.
            if (sessionActive)
            {
                pollTimer.Start();
            }
        }

        private void UpdateCard()
        {
            // Falls back to the no-card text when there is no identification or no card number.
            // This is also called from the timer thread, so the text goes through
            // ThreadSafe.TextSet.
            string card = service.GetCardIdentification()?.CardNumber ?? Strings.IFNoSmartSard;
            ThreadSafe.TextSet(cardLabel, Strings.SCRStatusLabText + " " + card);
        }

        private void StopSession()
        {
            // Cleared before the timer stops, so a poll already running sees it and does not
            // re-arm.
            sessionActive = false;
            pollTimer.Stop();
            downloader.UnsubscribeSelection();
            downloader.Suspend();
        }

        private void LeaveSession()
        {
            StopSession();
            // Navigates first, then closes the downloader on a pool thread so the UI does not wait
            // for it.
            Navigator.OpenRoute(StringTable.GetString94());
            Task.Run(downloader.Close);
        }

        private void ShowMessage(string text, string caption, MessageBoxIcon icon = MessageBoxIcon.Warning)
        {
            // BeginInvoke queues the message box on the UI thread and returns at once, so any
            // thread can call this; the control's handle must already exist.
            BeginInvoke(new Action(() => MessageBox.Show(FindForm(), text, caption, MessageBoxButtons.OK, icon)));
        }

        private void OpenImages(TachoReading reading)
        {
            // The viewer opens with its animation first; the images arrive later through
            // ShowImages.
            imageViewer.ShowAndStartAnimation(reading.Description);
            downloader.AttachImages(reading);
        }

        private void EditLimits()
        {
            SimpleLimits limits = service.GetLimiter();
            using (FilterSetter setter = new FilterSetter())
            {
                // Keys are the RemoteTachoMonitor values as int, and values are the current limits
                // boxed; OnAccept receives the edited texts under the same keys.
                setter.FilterMap = ToMonitorLimits(limits).ToDictionary(pair => (int)pair.Key, pair => (object)pair.Value);
                setter.OnAccept = values =>
                {
                    // Each text goes through ParseLimit. The GNSS value is in minutes and becomes
                    // a TimeSpan, e.g. "30" gives 30 minutes, while an empty field gives the
                    // no-limit value.
                    SimpleLimits accepted = new SimpleLimits()
                    {
                        Speed = ParseLimit(values, (int)RemoteTachoMonitor.CURRENT_SPEED),
                        GnssAuth = TimeSpan.FromMinutes(ParseLimit(values, (int)RemoteTachoMonitor.LAST_GNSS_AUTH_TIMESTAMP)),
                        ContinousDriving = ParseLimit(values, (int)RemoteTachoMonitor.CONTINOUS_DRIVING),
                        LongestDailyShift = ParseLimit(values, (int)RemoteTachoMonitor.LONGEST_DAILY_DRIVING_TIME_RTM_SHIFT),
                        LongestDailyWeek = ParseLimit(values, (int)RemoteTachoMonitor.LONGEST_DAILY_DRIVING_TIME_ONGOING_WEEK),
                        WeeklyDriving = ParseLimit(values, (int)RemoteTachoMonitor.WEEKLY_DRIVING_TIME),
                        FortnightlyDriving = ParseLimit(values, (int)RemoteTachoMonitor.FORTNIGHTLY_DRIVING_TIME),
                    };
                    // The new limits are redrawn through the same ToMonitorLimits mapping that
                    // filled the dialog.
                    downloader.ApplyLimits(accepted);
                    rtmListView.Limits = ToMonitorLimits(accepted);
                };
                setter.ShowDialog(FindForm());
            }
        }

        private static int ParseLimit(IDictionary<int, string> values, int kind)
        {
            // Empty or null text means no limit (DrivingTimeNoLimit). Any other text is read with
            // int.Parse, e.g. "90" gives 90, and the key must be present in the dictionary.
            return string.IsNullOrEmpty(values[kind]) ? DrivingTimeNoLimit : int.Parse(values[kind]);
        }

        private const int DrivingTimeNoLimit = Almero.DSRC.NCore.RTM.Elements.DrivingTime.NO_LIMIT;

        /// <summary>
        /// The limits by the RTM value they apply to (speed km/h, the others minutes).
        /// </summary>
        private static IDictionary<RemoteTachoMonitor, int> ToMonitorLimits(SimpleLimits limits)
        {
            // The cast truncates GnssAuth to whole minutes, e.g. 90.5 minutes gives 90.
            return new Dictionary<RemoteTachoMonitor, int>
            {
                { RemoteTachoMonitor.CURRENT_SPEED, limits.Speed },
                { RemoteTachoMonitor.LAST_GNSS_AUTH_TIMESTAMP, (int)limits.GnssAuth.TotalMinutes },
                { RemoteTachoMonitor.CONTINOUS_DRIVING, limits.ContinousDriving },
                { RemoteTachoMonitor.LONGEST_DAILY_DRIVING_TIME_RTM_SHIFT, limits.LongestDailyShift },
                { RemoteTachoMonitor.LONGEST_DAILY_DRIVING_TIME_ONGOING_WEEK, limits.LongestDailyWeek },
                { RemoteTachoMonitor.WEEKLY_DRIVING_TIME, limits.WeeklyDriving },
                { RemoteTachoMonitor.FORTNIGHTLY_DRIVING_TIME, limits.FortnightlyDriving },
            };
        }

        #region ApplicationHost

        public void CloseApplication()
        {
            Logger.Fatal("The session cannot go on; the program closes.");
            // The fatal entry is logged first; the message box and the closing of the owning form
            // run through ThreadSafe.ControlAction on this control.
            ThreadSafe.ControlAction(this, c =>
            {
                MessageBox.Show(c.FindForm(), Strings.StopProgramMSGL1 + Environment.NewLine + Strings.StopProgramMSGL2, Strings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                c.FindForm()?.Close();
            });
        }

        public void SetStatus(int status)
        {
            string text;
            // Values 0 to 4 pick the resource RSEStatus0 to RSEStatus4 in the current culture,
            // e.g. 3 reads RSEStatus3. Anything else, such as 6 or a negative value, shows the
            // connection-lost text.
            if (status >= 0 && status <= 4)
            {
                text = Strings.ResourceManager.GetString("RSEStatus" + status, Strings.Culture);
            }
            else
            {
                text = Strings.RSEConnectionLostText;
            }
            ThreadSafe.TextSet(antennaLabel, Strings.RSEStatusLabText + " " + text);
        }

        public void SetConfiguration(Configuration configuration)
        {
            soundIndicator.ActiveConfiguration = configuration;
        }

        public void ShowReading(TachoReading reading)
        {
            soundIndicator.Transit = reading;
        }

        public void SetCounters(CounterSet counters)
        {
            // Shows the sum of the three counts, e.g. 5 + 1 + 2 = 8.
            ThreadSafe.TextSet(countLabel, Strings.TotalVehiclesLabel + " " + (counters.SuccessCount + counters.FailedCount + counters.InvalidCount));
        }

        public void SetFilterLevels(List<FilterLevels> filterLevels)
        {
            ThreadSafe.ControlAction(rtmListView, c => rtmListView.FilterLevelsList = filterLevels);
        }

        public void SetSortingOrder(HashSet<int> sortingOrder)
        {
            ThreadSafe.ControlAction(rtmListView, c => rtmListView.SortingOrder = sortingOrder);
        }

        public void ShowImages(string title, Image[] images)
        {
            ThreadSafe.ControlAction(imageViewer, c =>
            {
                // A null array, or one whose entries are all null, shows the viewer's error; an
                // array with at least one image is shown as it is.
                if (images == null || images.All(image => image == null))
                {
                    imageViewer.ShowError();
                    return;
                }
                imageViewer.Images = images;
                imageViewer.RefreshImage();
            });
        }

        public void SetVehicles(ObservableCollection<TachoReading> vehicles)
        {
            ThreadSafe.ControlAction(vehicleGridView, c => vehicleGridView.SetVehicles(vehicles));
        }

        public void SetServerVersion(System.Version version)
        {
            ThreadSafe.TextSet(versionLabel, Strings.VersionPLCLabel + " " + version);
        }

        /// <summary>
        /// The server refused the session (permission error): stop polling and say so.
        /// </summary>
        public void EndSession()
        {
            // Unlike ShowSessionLimit, this keeps the screen open and does not close the
            // downloader.
            StopSession();
            ShowMessage(Strings.AuthSuperUserErrorBody, Strings.AuthErrorLabel);
        }

        public void ShowSessionLimit(int limit)
        {
            // Ignored once the session has stopped, so repeated limit callbacks do not stack
            // messages or navigate again.
            if (!sessionActive)
            {
                return;
            }
            StopSession();
            ShowMessage(string.Format(Strings.LicenseExceedBody, limit), Strings.LicenseExceedCaption);
            Navigator.OpenRoute(StringTable.GetString94());
            Task.Run(downloader.Close);
        }

        public void AddLayoutChangeHandler(Action<HashSet<int>> handler)
        {
            // Forwarded straight to the value list's event; pass the same delegate to
            // RemoveLayoutChangeHandler to detach it.
            rtmListView.OnLayoutChange += handler;
        }

        public void RemoveLayoutChangeHandler(Action<HashSet<int>> handler)
        {
            rtmListView.OnLayoutChange -= handler;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer, the viewer form and the tooltip are not child controls, so
                // base.Dispose would not release them.
                pollTimer.Dispose();
                imageViewer.Dispose();
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking follows reverse add order: topPanel, added last, takes the top first,
        /// rtmListView then takes the right 620 pixels, and vehicleGridView fills the rest.
        /// Reordering the Add calls changes this layout.
        /// </summary>
        private void InitializeComponent()
        {
            topPanel = new Panel();
            soundIndicator = new TransitSoundIndicator();
            antennaLabel = new Label();
            cardLabel = new Label();
            versionLabel = new Label();
            countLabel = new Label();
            buttonPanel = new FlowLayoutPanel();
            filterButton = new Button();
            skipHistoryButton = new Button();
            exportButton = new Button();
            diagnosticsButton = new Button();
            closeButton = new Button();
            vehicleGridView = new VehicleGridView();
            rtmListView = new RtmListView();
            SuspendLayout();
            topPanel.Dock = DockStyle.Top;
            topPanel.Height = 100;
            soundIndicator.Location = new Point(5, 3);
            antennaLabel.AutoSize = true;
            antennaLabel.Location = new Point(420, 8);
            cardLabel.AutoSize = true;
            cardLabel.Location = new Point(420, 30);
            versionLabel.AutoSize = true;
            versionLabel.Location = new Point(420, 52);
            countLabel.AutoSize = true;
            countLabel.Location = new Point(420, 74);
            buttonPanel.Dock = DockStyle.Right;
            buttonPanel.Width = 360;
            buttonPanel.FlowDirection = FlowDirection.LeftToRight;
            buttonPanel.WrapContents = true;
            buttonPanel.Padding = new Padding(3);
            foreach (Button button in new[] { filterButton, skipHistoryButton, exportButton, diagnosticsButton, closeButton })
            {
                button.AutoSize = true;
                button.Margin = new Padding(2);
                buttonPanel.Controls.Add(button);
            }
            topPanel.Controls.Add(buttonPanel);
            topPanel.Controls.Add(soundIndicator);
            topPanel.Controls.Add(antennaLabel);
            topPanel.Controls.Add(cardLabel);
            topPanel.Controls.Add(versionLabel);
            topPanel.Controls.Add(countLabel);
            vehicleGridView.Dock = DockStyle.Fill;
            rtmListView.Dock = DockStyle.Right;
            rtmListView.Width = 620;
            Controls.Add(vehicleGridView);
            Controls.Add(rtmListView);
            Controls.Add(topPanel);
            BackColor = Color.Gainsboro;
            Name = "StatusView";
            Size = new Size(1200, 700);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
