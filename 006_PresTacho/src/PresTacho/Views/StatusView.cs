using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using App.Strings2;
using Almero.DSRC.NCore.RTM;
using Almero.Quick;
using PresTacho.Controls;
using PresTacho.Models;
using PresTacho.Properties;
using PresTacho.Views.Main;
using PresTacho.Views.Main.Controls;

namespace PresTacho
{
    using Strings = PresTacho.LanGen.Strings;

    /// <summary>
    /// Monitoring screen (route 93) and the host of VehicleDownloader.
    /// </summary>
    internal class StatusView : UserControl, ApplicationHost
    {
        private readonly Navigator navigator;
        private readonly DownloadService service;
        private readonly VehicleDownloader downloader;
        private readonly Timer pollTimer = new Timer();
        private readonly VehicleGridView grid = new VehicleGridView();
        private readonly RtmListView rtmList = new RtmListView();
        private readonly TransitSoundIndicator indicator = new TransitSoundIndicator();
        private readonly FlowLayoutPanel topPanel = new FlowLayoutPanel();
        private readonly Label antennaLabel = new Label();
        private readonly Label cardLabel = new Label();
        private readonly Label connectionLabel = new Label();
        private readonly Label infoLabel = new Label();
        private readonly ToolTip toolTip = new ToolTip();
        private ImageViewerForm imageViewer;
        private System.Version serverVersion;
        private bool running;

        public StatusView(Navigator navigator, DownloadService service)
        {
            this.navigator = navigator;
            this.service = service;
            InitializeComponent();
            grid.AddItemSelected(reading => rtmList.ElementSet = reading);
            grid.AddItemActivated(OpenImages);
            grid.AddItemConfirmed(reading => downloader.QueueRecord(reading));
            rtmList.OnFilterLevelChange += (level, index) => downloader.SetFilterLevel(level, index);
            pollTimer.Tick += OnPollTick;
            downloader = new VehicleDownloader(this, service);
            ParentChanged += (s, e) => OnOpened();
            VisibleChanged += (s, e) => OnOpened();
        }

        public Navigator Navigator => navigator;

        private void OnOpened()
        {
            if (running || Parent == null || !Visible)
            {
                return;
            }
            running = true;
            downloader.Start();
            downloader.SubscribeSelection();
            downloader.PublishSettings();
            pollTimer.Interval = service.GetApplicationIndex();
            pollTimer.Start();
        }

        private void StopSession()
        {
            running = false;
            pollTimer.Stop();
            downloader.UnsubscribeSelection();
        }

        private void OnPollTick(object sender, EventArgs e)
        {
            pollTimer.Stop();
            cardLabel.Text = Strings.SCRStatusLabText + " " + (service.GetCardIdentification()?.CardNumber ?? Strings.IFNoSmartSard);
            Task.Factory.StartNew(() =>
            {
                downloader.SetSyncCutoff();
                downloader.PollVehicles();
            }).ContinueWith(task =>
            {
                if (running)
                {
                    pollTimer.Start();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void OpenImages(TachoReading reading)
        {
            if (imageViewer == null)
            {
                imageViewer = new ImageViewerForm { OnSave = service.SaveImages };
            }
            imageViewer.ShowAndStartAnimation(reading.Description);
            downloader.AttachImages(reading);
        }

        private void OpenFilterSetter(object sender, EventArgs e)
        {
            using (FilterSetter setter = new FilterSetter())
            {
                setter.FilterMap = service.GetLimiter().ToDictionary().ToDictionary(pair => (int)pair.Key, pair => (object)pair.Value);
                setter.OnAccept = values =>
                {
                    Func<RemoteTachoMonitor, int> value = key => int.Parse(values[(int)key]);
                    downloader.ApplyLimits(new SimpleLimits
                    {
                        Speed = value(RemoteTachoMonitor.CURRENT_SPEED),
                        GnssAuth = TimeSpan.FromMinutes(value(RemoteTachoMonitor.LAST_GNSS_AUTH_TIMESTAMP)),
                        ContinousDriving = value(RemoteTachoMonitor.CONTINOUS_DRIVING),
                        LongestDailyShift = value(RemoteTachoMonitor.LONGEST_DAILY_DRIVING_TIME_RTM_SHIFT),
                        LongestDailyWeek = value(RemoteTachoMonitor.LONGEST_DAILY_DRIVING_TIME_ONGOING_WEEK),
                        WeeklyDriving = value(RemoteTachoMonitor.WEEKLY_DRIVING_TIME),
                        FortnightlyDriving = value(RemoteTachoMonitor.FORTNIGHTLY_DRIVING_TIME)
                    });
                    rtmList.Limits = service.GetLimiter().ToDictionary();
                };
                setter.ShowDialog(this);
            }
        }

        public void CloseApplication()
        {
            ThreadSafe.ControlAction(this, c =>
            {
                StopSession();
                MessageBox.Show(this, Strings.StopProgramMSGL1 + Environment.NewLine + Strings.StopProgramMSGL2, Strings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            });
        }

        public void SetStatus(int code)
        {
            string connection = code <= 2 ? Strings.OnLabel : code == 3 ? Strings.RSEStatus3 : code == 4 ? Strings.RSEStatus4 : Strings.RSEConnectionLostText;
            string antenna = code == 0 ? Strings.RSEStatus0 : code == 1 ? Strings.RSEStatus1 : code == 2 ? Strings.RSEStatus2 : null;
            ThreadSafe.ControlAction(this, c =>
            {
                connectionLabel.Text = Strings.RSEStatusName + " " + connection;
                if (antenna != null)
                {
                    antennaLabel.Text = Strings.RSEStatusLabText + " " + antenna;
                }
            });
        }

        public void SetConfiguration(Configuration configuration)
        {
            indicator.ActiveConfiguration = configuration;
            rtmList.Limits = configuration.Limiter.ToDictionary();
        }

        public void ShowReading(TachoReading reading)
        {
            indicator.Transit = reading;
        }

        public void SetCounters(CounterSet counters)
        {
            ThreadSafe.ControlAction(infoLabel, c => c.Text = Strings.TotalVehiclesLabel + " " + (counters.SuccessCount + counters.FailedCount + counters.InvalidCount)
                + "   " + Strings.VersionPLCLabel + " " + serverVersion);
        }

        public void SetFilterLevels(List<FilterLevels> levels)
        {
            ThreadSafe.ControlAction(rtmList, c => rtmList.FilterLevelsList = levels);
        }

        public void SetSortingOrder(HashSet<int> order)
        {
            ThreadSafe.ControlAction(rtmList, c => rtmList.SortingOrder = order);
        }

        public void ShowImages(string title, Image[] images)
        {
            ThreadSafe.ControlAction(imageViewer, c =>
            {
                imageViewer.Images = images;
                if (images == null || images.All(image => image == null))
                {
                    imageViewer.ShowError();
                }
                else
                {
                    imageViewer.RefreshImage();
                }
            });
        }

        public void SetVehicles(ObservableCollection<TachoReading> vehicles)
        {
            ThreadSafe.ControlAction(grid, c => grid.SetVehicles(vehicles));
        }

        public void SetServerVersion(System.Version version)
        {
            serverVersion = version;
            SetCounters(service.GetCounters());
        }

        public void EndSession()
        {
            ThreadSafe.ControlAction(this, c =>
            {
                if (!running)
                {
                    return;
                }
                StopSession();
                MessageBox.Show(this, Strings.AuthSuperUserErrorBody, Strings.AuthErrorLabel, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            });
        }

        public void ShowSessionLimit(int users)
        {
            ThreadSafe.ControlAction(this, c =>
            {
                StopSession();
                MessageBox.Show(this, string.Format(Strings.LicenseExceedBody, users), Strings.LicenseExceedCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                downloader.Close();
                navigator.OpenRoute(StringTable.GetString94());
            });
        }

        public void AddLayoutChangeHandler(Action<HashSet<int>> handler)
        {
            rtmList.OnLayoutChange += handler;
        }

        public void RemoveLayoutChangeHandler(Action<HashSet<int>> handler)
        {
            rtmList.OnLayoutChange -= handler;
        }

        private Button AddButton(string text, EventHandler click)
        {
            Button button = new Button { Text = text, AutoSize = true, Height = 40, Margin = new Padding(6, 25, 6, 0) };
            button.Click += click;
            topPanel.Controls.Add(button);
            return button;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            BackColor = Color.Gainsboro;
            indicator.OkIcon = Resources.ListOk;
            indicator.AlertIcon = Resources.ListAlert;
            indicator.StopIcon = Resources.ListStop;
            topPanel.Dock = DockStyle.Top;
            topPanel.Height = 100;
            topPanel.WrapContents = false;
            FlowLayoutPanel labels = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, Width = 260, Height = 95 };
            foreach (Label label in new[] { antennaLabel, connectionLabel, cardLabel, infoLabel })
            {
                label.AutoSize = true;
                labels.Controls.Add(label);
            }
            topPanel.Controls.Add(labels);
            toolTip.SetToolTip(AddButton(Strings.FilterValueLabel, OpenFilterSetter), Strings.FilterButtonSelectorTooltip);
            AddButton(Strings.MFPreselectionSkipHistoryBtn, (s, e) => downloader.Refresh());
            AddButton(Strings.Raport, (s, e) => Task.Factory.StartNew(service.ExportTransitMaps));
            AddButton(Strings.MFMainTabControlPage2Name, (s, e) => navigator.OpenRoute(StringTable.GetString95()));
            topPanel.Controls.Add(indicator);
            rtmList.Dock = DockStyle.Right;
            rtmList.Width = 400;
            rtmList.ColorOK = Color.PaleGreen;
            rtmList.ColorALERT = Color.Khaki;
            rtmList.ColorSTOP = Color.LightCoral;
            grid.Dock = DockStyle.Fill;
            Controls.Add(grid);
            Controls.Add(rtmList);
            Controls.Add(topPanel);
            Name = nameof(StatusView);
            ResumeLayout(false);
        }
    }
}
