/*
 * A fixed dialog for choosing a notification sound set by name from the provider's player list.
 * The two play buttons preview the ALERT and STOP sounds through a player that is created on
 * demand for the selected name, reused until the selection changes, and stopped when the form
 * closes. Accept writes the selected name to the configuration and sets DialogResult to OK, which
 * closes a modal dialog. Cancel closes the dialog without writing anything.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App.Core;
using PresTacho.Models;
using PresTacho.Notifications;
using PresTacho.Properties;

namespace PresTacho.Views
{
    using Strings = PresTacho.LanGen.Strings;

    /// <summary>
    /// Lets the user pick the notification sound set, try its ALERT and STOP sounds, and keeps the choice in the configuration.
    /// </summary>
    public class SettingsForm : Form
    {
        private readonly Configuration configuration;
        private readonly INotificationProvider provider;
        /// <summary>
        /// This is the only preview player; GetPreview replaces it when the selected name changes.
        /// </summary>
        private INotificationPlayer preview;

        private Label soundLabel;
        private ComboBox soundComboBox;
        private Button playAlertButton;
        private Button playStopButton;
        private Button acceptButton;
        private Button cancelButton;
        private ToolTip toolTip;

        public SettingsForm(Configuration configuration, INotificationProvider provider, string currentPlayer)
        {
            this.configuration = configuration;
            this.provider = provider;
            InitializeComponent();
            Text = AppPaths.GetExecutableName();
            soundLabel.Text = Strings.SettingsNotificationLabel;
            toolTip.SetToolTip(playAlertButton, Strings.SettingsNotificationPlayAlertTooltip);
            toolTip.SetToolTip(playStopButton, Strings.SettingsNotificationPlayStopTooltip);
            acceptButton.Text = Strings.SaveLabel;
            cancelButton.Text = Strings.CloseLabel;
            soundComboBox.Items.AddRange(provider.AllPlayers.ToArray<object>());
            // If currentPlayer matches no item or is null, SelectedIndex stays at -1, and the
            // first item is chosen when the list is not empty.
            soundComboBox.SelectedItem = currentPlayer;
            if (soundComboBox.SelectedIndex < 0 && soundComboBox.Items.Count > 0)
            {
                soundComboBox.SelectedIndex = 0;
            }
        }

        private INotificationPlayer GetPreview()
        {
            string name = soundComboBox.SelectedItem as string;
            // A new player is made only when there is none or the name differs; the old one is
            // stopped first so that its sound does not keep playing.
            if (preview == null || preview.Name != name)
            {
                preview?.Stop();
                // This may give null, in which case the play buttons do nothing because of the ?.
                // calls.
                preview = provider.GetNotificationPlayer(name);
                preview?.Load();
            }
            return preview;
        }

        private void PlayAlertButton_Click(object sender, EventArgs e)
        {
            GetPreview()?.PlayAlert();
        }

        private void PlayStopButton_Click(object sender, EventArgs e)
        {
            GetPreview()?.PlayStop();
        }

        private void AcceptButton_Click(object sender, EventArgs e)
        {
            // This becomes null when no item is selected.
            configuration.NotificationSoundSet = soundComboBox.SelectedItem as string;
            DialogResult = DialogResult.OK;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // This stops a preview that is still playing when the dialog closes.
            preview?.Stop();
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            soundLabel = new Label();
            soundComboBox = new ComboBox();
            playAlertButton = new Button();
            playStopButton = new Button();
            acceptButton = new Button();
            cancelButton = new Button();
            toolTip = new ToolTip();
            SuspendLayout();
            soundLabel.AutoSize = true;
            soundLabel.Location = new Point(12, 15);
            soundComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            soundComboBox.Location = new Point(12, 40);
            soundComboBox.Size = new Size(200, 21);
            playAlertButton.Image = new Bitmap(Resources.ListAlert, new Size(20, 20));
            playAlertButton.Location = new Point(220, 36);
            playAlertButton.Size = new Size(30, 30);
            playAlertButton.Click += PlayAlertButton_Click;
            playStopButton.Image = new Bitmap(Resources.ListStop, new Size(20, 20));
            playStopButton.Location = new Point(256, 36);
            playStopButton.Size = new Size(30, 30);
            playStopButton.Click += PlayStopButton_Click;
            acceptButton.Location = new Point(130, 80);
            acceptButton.Size = new Size(75, 25);
            acceptButton.Click += AcceptButton_Click;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(211, 80);
            cancelButton.Size = new Size(75, 25);
            AcceptButton = acceptButton;
            CancelButton = cancelButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(300, 117);
            Controls.Add(soundLabel);
            Controls.Add(soundComboBox);
            Controls.Add(playAlertButton);
            Controls.Add(playStopButton);
            Controls.Add(acceptButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SettingsForm";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
