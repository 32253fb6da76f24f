using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using App.Core;
using App.Strings2;
using Almero.Quick;
using Almero.Reader;
using Almero.Reader.Cards;
using NLog;
using PresTacho.Controls;
using PresTacho.Models;
using PresTacho.Properties;
using PresTacho.Views.Login;

namespace PresTacho
{
    using Strings = PresTacho.LanGen.Strings;

    /// <summary>
    /// Start screen (route 94): card reader and card, language, server list and connect, licence.
    /// </summary>
    internal class ConfigView : UserControl, AppShell
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly Navigator navigator;
        private readonly DownloadService service;
        private readonly NavigationState state;
        private readonly SessionForwarder forwarder;
        private readonly IReaderDetector detector = DetectorFactory.Create(ReaderType.PCSC.ToString());
        private readonly GroupBox cardBox = new GroupBox();
        private readonly Label cardLabel = new Label();
        private readonly Label statusLabel = new Label();
        private readonly Button readerButton = new Button();
        private readonly Button languageButton = new Button();
        private readonly Button licenseButton = new Button();
        private readonly LocationCTRL location = new LocationCTRL();
        private readonly ToolTip toolTip = new ToolTip();

        public ConfigView(Navigator navigator, DownloadService service, NavigationState state)
        {
            this.navigator = navigator;
            this.service = service;
            this.state = state;
            forwarder = new SessionForwarder(this, service);
            InitializeComponent();
            location.ApplicationOwner = LocationCTRL.ownerNames[0];
            location.LoadLocations();
            location.Connect += OnConnect;
            location.ConnectionQualityChange += (s, e) => forwarder.ApplyIndex(location.Sleep);
            languageButton.Click += forwarder.OnLanguageChanged;
            readerButton.Click += (s, e) => ReadCard();
            licenseButton.Click += (s, e) => new License().ShowDialog(this);
            Load += (s, e) => BeginInvoke(new Action(ReadCard));
        }

        public Navigator Navigator => navigator;

        public void SetCardIdentification(CardIdentification card)
        {
            ThreadSafe.TextSet(cardLabel, card == null ? string.Empty : string.Join(Environment.NewLine,
                Strings.CardCICardNumber + " " + card.CardNumber,
                Strings.CardCIHolderSurname + " " + card.HolderSurname,
                Strings.CardCIHolderFirstNames + " " + card.HolderFirstNames,
                Strings.CardCICardIssuingAuthorityName + " " + card.CardIssuingAuthorityName,
                Strings.CardCIName + " " + card.BodyName,
                Strings.CardCIAddress + " " + card.BodyAddress,
                Strings.CardCICardValidtyBegin + " " + card.CardValidityBegin,
                Strings.CardCICardExpiryDate + " " + card.CardExpiryDate));
        }

        public DialogResult ShowLanguageDialog(List<ImageEntry> languages, out ImageEntry chosen)
        {
            using (LanguageChooserForm form = new LanguageChooserForm { Languages = languages })
            {
                DialogResult result = form.ShowDialog(this);
                chosen = form.SelectedLanguage;
                return result;
            }
        }

        private string ChooseDevice()
        {
            string[] devices = detector.Devices.ToArray();
            if (devices.Length == 1)
            {
                return devices[0];
            }
            using (DeviceChooserForm chooser = new DeviceChooserForm(devices) { Refresher = () => detector.Devices.ToArray() })
            {
                return chooser.ShowDialog(this) == DialogResult.OK ? chooser.SelectedItem : null;
            }
        }

        private void ReadCard()
        {
            statusLabel.Text = Strings.IFStatusSearchSRC;
            string device = ChooseDevice();
            if (device == null)
            {
                statusLabel.Text = Strings.IFNoSCR;
                return;
            }
            statusLabel.Text = Strings.IFStatusInitSRC;
            try
            {
                service.GetReader()?.Dispose();
                TachoReader reader = new TachoReader(detector.GetReader(device));
                service.SetReader(reader);
                reader.Init(reader.Protocol);
                service.PrepareCard();
                statusLabel.Text = Strings.SCRStatusLabText + " " + device;
            }
            catch (InvalidCardException)
            {
                statusLabel.Text = Strings.StopProgramOnLoadCardTypeL1;
                MessageBox.Show(this, Strings.StopProgramOnLoadCardTypeL1 + Environment.NewLine + Strings.StopProgramOnLoadCardTypeL2, Strings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (NoSmartCardException)
            {
                statusLabel.Text = Strings.IFNoSmartSard;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                statusLabel.Text = Strings.StopProgramOnLoadL1;
                MessageBox.Show(this, Strings.StopProgramOnLoadL1 + Environment.NewLine + Strings.StopProgramOnLoadL2, Strings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            forwarder.SaveCurrent();
        }

        private void OnConnect(object sender, EventArgs e)
        {
            forwarder.SelectIndex(location.HistoryMinutes);
            forwarder.ApplyIndex(location.Sleep);
            string address = location.Address;
            int port = location.Port;
            Enabled = false;
            statusLabel.Text = Strings.ConnectingLabText;
            Task.Factory.StartNew(() => service.Connect(address, port)).ContinueWith(task =>
            {
                Enabled = true;
                statusLabel.Text = string.Empty;
                Exception error = task.Exception?.InnerException;
                bool connected = error == null && task.Result;
                if (error is InvalidAddressException)
                {
                    MessageBox.Show(this, Strings.HTTPNameErrorL1 + Environment.NewLine + Strings.HTTPNameErrorL2, Strings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (error is InvalidPortException)
                {
                    MessageBox.Show(this, Strings.HTTPPortErrorL1 + Environment.NewLine + Strings.HTTPPortErrorL2, Strings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (error is ReadAbortedException aborted)
                {
                    MessageBox.Show(this, Strings.TimestampDiffErrorBody, Strings.TimestampDiffErrorLabel, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    connected = aborted.Retryable;
                }
                else if (!connected)
                {
                    if (error != null)
                    {
                        Logger.Warn(error);
                    }
                    MessageBox.Show(this, Strings.MFConnectingFailed, Strings.AuthErrorLabel, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                if (connected)
                {
                    navigator.OpenRoute(StringTable.GetString93());
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            BackColor = Color.Gainsboro;
            cardBox.Text = Strings.CardCTRLTitle;
            cardBox.Location = new Point(20, 20);
            cardBox.Size = new Size(420, 250);
            readerButton.Image = Resources.card_reader;
            readerButton.Location = new Point(10, 25);
            readerButton.Size = new Size(110, 80);
            cardLabel.Location = new Point(130, 25);
            cardLabel.Size = new Size(280, 215);
            statusLabel.Location = new Point(10, 115);
            statusLabel.Size = new Size(115, 125);
            cardBox.Controls.Add(readerButton);
            cardBox.Controls.Add(cardLabel);
            cardBox.Controls.Add(statusLabel);
            languageButton.Location = new Point(20, 290);
            languageButton.Size = new Size(70, 50);
            languageButton.BackgroundImage = LanguageManager.GetCurrentLanguage()?.LoadImage();
            languageButton.BackgroundImageLayout = ImageLayout.Zoom;
            toolTip.SetToolTip(languageButton, Strings.CardCTRLChangeLanguageToolTip);
            licenseButton.Location = new Point(100, 290);
            licenseButton.Size = new Size(50, 50);
            licenseButton.Image = Resources.question;
            location.Location = new Point(470, 20);
            location.BackColor = BackColor;
            Controls.Add(cardBox);
            Controls.Add(languageButton);
            Controls.Add(licenseButton);
            Controls.Add(location);
            Name = nameof(ConfigView);
            Size = new Size(820, 480);
            ResumeLayout(false);
        }
    }
}
