/*
 * Reads a driver card through a PC/SC smart-card reader, shows its identification fields in a
 * two-column table, and connects to a server chosen in the location control. The constructor wires
 * button and location-control events and fills the table with empty rows. ReadCard hands the
 * opened reader to the shared DownloadService and then calls forwarder.ShowCardIdentification.
 * Connect requires the card identification held by that service, runs service.Connect on a worker
 * task, and records session-limit and refusal callbacks in locals. On the UI thread it then either
 * opens the next route or picks an error message from those outcomes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Almero.Quick;
using Almero.Reader;
using Almero.Reader.Cards;
using App.Core;
using App.Strings2;
using PresTacho.Controls;
using PresTacho.Models;
using PresTacho.Properties;
using PresTacho.Views.Login;

namespace PresTacho
{
    using Strings = PresTacho.LanGen.Strings;

    /// <summary>
    /// The start screen (route 94): card reader and card, language, server list and connection, licence.
    /// </summary>
    internal class ConfigView : UserControl, AppShell
    {
        /// <summary>
        /// Compiled once and shared; only the first capture group of a caption is shown, and a
        /// caption that does not match gives an empty label, because a failed match's group value
        /// is empty.
        /// </summary>
        private static readonly Regex LabelPattern = new Regex(StringTable.GetString149());

        private readonly DownloadService service;
        private readonly NavigationState state;
        private readonly SessionForwarder forwarder;
        private readonly ToolTip toolTip = new ToolTip();

        private Label titleLabel;
        private Button readCardButton;
        private Label readerStatusLabel;
        private TableLayoutPanel cardTable;
        private Button languageButton;
        private Button licenseButton;
        private LocationCTRL locationCTRL;

        public Navigator Navigator { get; private set; }

        public ConfigView(Navigator navigator, DownloadService service, NavigationState state)
        {
            Navigator = navigator;
            this.service = service;
            this.state = state;
            forwarder = new SessionForwarder(this, service);
            InitializeComponent();
            titleLabel.Text = Strings.CardCTRLTitle.ToUpper();
            toolTip.SetToolTip(readCardButton, Strings.IFName);
            toolTip.SetToolTip(languageButton, Strings.CardCTRLChangeLanguageToolTip);
            languageButton.BackgroundImage = LanguageManager.GetCurrentLanguage()?.LoadImage();
            languageButton.Click += forwarder.OnLanguageChanged;
            readCardButton.Click += (s, e) => ReadCard();
            licenseButton.Click += (s, e) => new License().ShowDialog(this);
            locationCTRL.ApplicationOwner = LocationCTRL.ownerNames[0];
            // Sleep is pushed to the forwarder on every quality change, and once more after
            // LoadLocations so the forwarder starts with the value read after loading.
            locationCTRL.ConnectionQualityChange += (s, e) => forwarder.SetSleep(locationCTRL.Sleep);
            locationCTRL.Connect += (s, e) => Connect();
            locationCTRL.LoadLocations();
            forwarder.SetSleep(locationCTRL.Sleep);
            // With null every value is empty, so the captions appear before any card has been
            // read.
            SetCardIdentification(null);
        }

        public void SetCardIdentification(CardIdentification cardIdentification)
        {
            ThreadSafe.ControlAction(cardTable, c =>
            {
                cardTable.SuspendLayout();
                // The controls are copied first because disposing a child control removes it from
                // its parent, which would otherwise change the collection during enumeration.
                foreach (Control label in cardTable.Controls.Cast<Control>().ToArray())
                {
                    // Caption labels own a bold Font created in AddCardRow, while value labels use
                    // the table's font, so only fonts other than the table's may be disposed.
                    if (label.Font != cardTable.Font)
                        label.Font.Dispose();
                    label.Dispose();
                }
                cardTable.Controls.Clear();
                // Seven rows in fixed order; a null card or a missing field shows as an empty
                // value.
                AddCardRow(Strings.CardCICardNumber, cardIdentification?.CardNumber);
                AddCardRow(Strings.CardCIHolderSurname, cardIdentification?.HolderSurname);
                AddCardRow(Strings.CardCIHolderFirstNames, cardIdentification?.HolderFirstNames);
                AddCardRow(Strings.CardCICardIssuingAuthorityName, cardIdentification?.CardIssuingAuthorityName);
                AddCardRow(Strings.CICardIssuingMemberStateRaport, cardIdentification?.IssuingMemberState);
                // Dates are formatted with the current culture's short date pattern.
                AddCardRow(Strings.CardCICardValidtyBegin, cardIdentification?.CardValidityBegin?.AsDateTime().ToShortDateString());
                AddCardRow(Strings.CardCICardExpiryDate, cardIdentification?.CardExpiryDate?.AsDateTime().ToShortDateString());
                cardTable.ResumeLayout();
            });
        }

        private void AddCardRow(string caption, string value)
        {
            // Each call adds one caption and one value label, filling both columns of one row; the
            // value's width is capped at 220 with height 0 meaning no limit, so long values wrap.
            cardTable.Controls.Add(new Label() { AutoSize = true, Font = new Font(Font, FontStyle.Bold), Text = LabelPattern.Match(caption ?? string.Empty).Groups[1].Value.Trim() });
            cardTable.Controls.Add(new Label() { AutoSize = true, MaximumSize = new Size(220, 0), Text = value ?? string.Empty });
        }

        public DialogResult ShowLanguageDialog(List<ImageEntry> languages, out ImageEntry chosenLanguage)
        {
            using (LanguageChooserForm form = new LanguageChooserForm() { Languages = languages })
            {
                DialogResult result = form.ShowDialog(this);
                // SelectedLanguage is read before the using block disposes the form, and it is
                // returned whatever the result, so callers must check the DialogResult.
                chosenLanguage = form.SelectedLanguage;
                return result;
            }
        }

        /// <summary>
        /// Lists the readers (lets the user choose when there are several), opens the card in the chosen one
        /// and keeps it when it is a control or workshop card.
        /// </summary>
        private void ReadCard()
        {
            readerStatusLabel.Text = Strings.IFStatusSearchSRC;
            IReaderDetector detector;
            IList<string> devices;
            try
            {
                // Detector creation and device listing share one catch, so any failure here is
                // reported as no reader.
                detector = DetectorFactory.Create(ReaderType.PCSC.ToString());
                devices = detector.Devices;
            }
            catch (Exception)
            {
                ShowReaderError(Strings.IFNoSCR);
                return;
            }
            // With one device it is used directly and with none device is null and reported as no
            // reader; with several the chooser's Refresher re-queries the detector, and cancelling
            // only sets a status.
            string device = devices.FirstOrDefault();
            if (devices.Count > 1)
            {
                using (DeviceChooserForm chooser = new DeviceChooserForm(devices.ToArray()) { Refresher = () => detector.Devices.ToArray() })
                {
                    device = chooser.ShowDialog(this) == DialogResult.OK ? chooser.SelectedItem : null;
                }
                if (device == null)
                {
                    readerStatusLabel.Text = Strings.IFCanceled;
                    return;
                }
            }
            if (device == null)
            {
                ShowReaderError(Strings.IFNoSCR);
                return;
            }
            readerStatusLabel.Text = Strings.IFStatusInitSRC;
            // Declared outside the try so every catch can dispose whatever was created.
            TachoReader reader = null;
            try
            {
                reader = new TachoReader(detector.GetReader(device));
                reader.Init(reader.Protocol);
                // The old reader is disposed only after the new one initialises; if Init throws,
                // the previous reader stays in the service.
                service.GetReader()?.Dispose();
                service.SetReader(reader);
                // If PrepareCard throws, the new reader is already in the service, and DropCard
                // removes it because GetReader returns that same object.
                service.PrepareCard();
                readerStatusLabel.Text = device;
            }
            catch (NoSecondGenerationCardException)
            {
                DropCard(reader);
                ShowReaderError(Strings.IFNo2GenerationCard);
            }
            catch (InvalidCardException)
            {
                DropCard(reader);
                ShowReaderError(Strings.StopProgramOnLoadCardTypeL1 + Environment.NewLine + Strings.StopProgramOnLoadCardTypeL2);
            }
            catch (NoSmartCardException)
            {
                DropCard(reader);
                ShowReaderError(Strings.IFNoSmartSard);
            }
            catch (Exception exception)
            {
                DropCard(reader);
                ShowReaderError(Strings.StopProgramOnLoadL1 + Environment.NewLine + Strings.StopProgramOnLoadL2 + Environment.NewLine + exception.Message);
            }
            // Runs on success and on every error, so the display follows the new or cleared
            // identification.
            forwarder.ShowCardIdentification();
        }

        private void DropCard(TachoReader reader)
        {
            // The reader is detached only if the service still holds this one; an earlier reader
            // kept after a failed Init stays attached.
            if (service.GetReader() == reader)
            {
                service.SetReader(null);
            }
            service.SetCardIdentification(null);
            reader?.Dispose();
        }

        private void ShowReaderError(string text)
        {
            readerStatusLabel.Text = string.Empty;
            MessageBox.Show(this, text, Strings.IFName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Connects to the chosen server with the card number; on success the monitoring screen opens.
        /// </summary>
        private void Connect()
        {
            // A card must have been read first, because the connection depends on the card held by
            // the service.
            if (service.GetCardIdentification() == null)
            {
                MessageBox.Show(this, Strings.IFNoSmartSard, Strings.MFConnectingFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            forwarder.SetHistoryMinutes(locationCTRL.HistoryMinutes);
            forwarder.SetSleep(locationCTRL.Sleep);
            string address = locationCTRL.Address;
            int port = locationCTRL.Port;
            // -1 means no limit was reported; if the service reports a limit of 3, sessionLimit
            // becomes 3 and that number is shown in the licence message.
            int sessionLimit = -1;
            bool refused = false;
            SelectionCallback onLimit = limit => sessionLimit = limit;
            service.AddSessionLimitHandler(onLimit);
            service.SetPermissionErrorHandler(() => refused = true);
            // The location control stays disabled until the task ends, so a second connection
            // cannot start meanwhile.
            locationCTRL.Enabled = false;
            readerStatusLabel.Text = Strings.MFConnectingStart;
            // The continuation runs whether Connect succeeds or throws, and BeginInvoke brings it
            // back to the UI thread before any control is touched.
            Task.Run(() => service.Connect(address, port)).ContinueWith(task => BeginInvoke(new Action(() =>
            {
                // Handlers are removed before anything else so later callbacks cannot write to
                // these finished locals.
                service.RemoveSessionLimitHandler(onLimit);
                service.SetPermissionErrorHandler(null);
                locationCTRL.Enabled = true;
                readerStatusLabel.Text = string.Empty;
                // Checked in order: exception, success, session limit, refusal, then generic
                // failure; a reported limit takes precedence over a refusal.
                if (task.IsFaulted)
                {
                    ShowConnectError(task.Exception.GetBaseException());
                }
                else if (task.Result)
                {
                    Navigator.OpenRoute(StringTable.GetString93());
                }
                else if (sessionLimit >= 0)
                {
                    MessageBox.Show(this, string.Format(Strings.LicenseExceedBody, sessionLimit), Strings.LicenseExceedCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (refused)
                {
                    MessageBox.Show(this, Strings.AuthSuperUserErrorBody, Strings.AuthErrorLabel, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(this, Strings.MFConnectingFailed, Strings.HTTPError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            })));
        }

        private void ShowConnectError(Exception exception)
        {
            // Each known connection exception type gets its own message; any other type shows the
            // generic failure together with the exception text.
            if (exception is InvalidAddressException)
            {
                MessageBox.Show(this, Strings.HTTPNameErrorL1 + Environment.NewLine + Strings.HTTPNameErrorL2, Strings.MFConnectingFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (exception is InvalidPortException)
            {
                MessageBox.Show(this, Strings.HTTPPortErrorL1 + Environment.NewLine + Strings.HTTPPortErrorL2, Strings.MFConnectingFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (exception is ReadAbortedException)
            {
                MessageBox.Show(this, Strings.TimestampDiffErrorBody, Strings.TimestampDiffErrorLabel, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(this, Strings.MFConnectingFailed + Environment.NewLine + exception.Message, Strings.HTTPError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitializeComponent()
        {
            titleLabel = new Label();
            readCardButton = new Button();
            readerStatusLabel = new Label();
            cardTable = new TableLayoutPanel();
            languageButton = new Button();
            licenseButton = new Button();
            locationCTRL = new LocationCTRL();
            SuspendLayout();
            titleLabel.AutoSize = true;
            titleLabel.Font = new Font(StringTable.GetString156(), 14.25F);
            titleLabel.Location = new Point(20, 20);
            readCardButton.BackgroundImage = Resources.card_reader;
            readCardButton.BackgroundImageLayout = ImageLayout.Stretch;
            readCardButton.Location = new Point(20, 60);
            readCardButton.Size = new Size(66, 66);
            readerStatusLabel.AutoSize = true;
            readerStatusLabel.Location = new Point(96, 88);
            cardTable.AutoSize = true;
            cardTable.ColumnCount = 2;
            cardTable.Location = new Point(20, 140);
            languageButton.BackgroundImageLayout = ImageLayout.Stretch;
            languageButton.Location = new Point(20, 380);
            languageButton.Size = new Size(66, 44);
            licenseButton.BackgroundImage = Resources.question;
            licenseButton.BackgroundImageLayout = ImageLayout.Zoom;
            licenseButton.Location = new Point(100, 380);
            licenseButton.Size = new Size(44, 44);
            locationCTRL.BackColor = Color.Gainsboro;
            locationCTRL.HelperColor = Color.Gray;
            locationCTRL.Location = new Point(420, 20);
            Controls.Add(titleLabel);
            Controls.Add(readCardButton);
            Controls.Add(readerStatusLabel);
            Controls.Add(cardTable);
            Controls.Add(languageButton);
            Controls.Add(licenseButton);
            Controls.Add(locationCTRL);
            BackColor = Color.Gainsboro;
            Name = "ConfigView";
            Size = new Size(780, 480);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
