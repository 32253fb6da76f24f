/*
 * Modal dialog for picking one device name from a list. The caller supplies names through the
 * constructor or DevicesList and reads SelectedItem afterwards; the Choose and Abort buttons close
 * the dialog with OK or Abort. If a Refresher delegate is set, Refresh runs it on a background
 * task and hands its result back to the UI thread to repopulate the list.
 */
namespace PresTacho
{
    using PresTacho.LanGen;
    using PresTacho.Properties;
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using App.Strings2;

    public class DeviceChooserForm : Form
    {
        private string[] devices;
        public RefresherHandler Refresher = null;
        private System.ComponentModel.IContainer components;
        private ComboBox deviceComboBox;
        private Button chooseButton;
        private Button abortButton;
        private PictureBox readerPictureBox;
        private Label descriptionLabel;
        private Button refreshButton;

        public string[] DevicesList
        {
            get
            {
                return devices;
            }
            set
            {
                // Null becomes an empty array. The first entry is preselected, and Choose is
                // enabled only if an entry exists; for null or an empty array nothing is selected
                // and Choose is disabled.
                devices = value ?? new string[] { };
                deviceComboBox.Items.Clear();
                deviceComboBox.Items.AddRange(devices);
                deviceComboBox.Text = null;
                deviceComboBox.SelectedItem = devices.FirstOrDefault();
                chooseButton.Enabled = (deviceComboBox.SelectedItem != null);
            }
        }

        /// <summary>
        /// Null when nothing is selected.
        /// </summary>
        public string SelectedItem => deviceComboBox.SelectedItem as string;

        public DeviceChooserForm()
        {
            // The localized texts below overwrite the placeholder texts set by the designer code.
            InitializeComponent();
            descriptionLabel.BackColor = BackColor;
            descriptionLabel.Text = Strings.DevicePickText;
            abortButton.Text = Strings.DevicePickAbortText;
            refreshButton.Text = Strings.DevicePickRefreshText;
            chooseButton.Text = Strings.DevicePickChooseText;
        }

        public DeviceChooserForm(string[] devices) : this()
        {
            DevicesList = devices;
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            if (Refresher != null)
            {
                // Does nothing if no Refresher is set. The fetch runs on the thread pool, so a
                // slow device scan does not block the form.
                Task.Factory.StartNew<string[]>(FetchDevices).ContinueWith<object>(UpdateDevices);
            }
        }

        private string[] FetchDevices()
        {
            return Refresher();
        }

        private object UpdateDevices(Task<string[]> task)
        {
            // The continuation is not bound to the UI thread, so control updates are marshalled
            // through Invoke; a Refresher that threw yields a faulted task and an error box
            // instead of a new list.
            return Invoke(new MethodInvoker(delegate
            {
                if (task.IsFaulted)
                    MessageBox.Show(this, Strings.IFNoSCR, Strings.IFName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    DevicesList = task.Result;
            }));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceChooserForm));
            this.deviceComboBox = new System.Windows.Forms.ComboBox();
            this.chooseButton = new System.Windows.Forms.Button();
            this.abortButton = new System.Windows.Forms.Button();
            this.readerPictureBox = new System.Windows.Forms.PictureBox();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.refreshButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.readerPictureBox)).BeginInit();
            this.SuspendLayout();
            this.deviceComboBox.FormattingEnabled = true;
            this.deviceComboBox.Location = new System.Drawing.Point(13, 90);
            this.deviceComboBox.Name = StringTable.GetString82();
            this.deviceComboBox.Size = new System.Drawing.Size(353, 21);
            this.deviceComboBox.TabIndex = 0;
            this.chooseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.chooseButton.Location = new System.Drawing.Point(289, 117);
            this.chooseButton.Name = StringTable.GetString83();
            this.chooseButton.Size = new System.Drawing.Size(77, 23);
            this.chooseButton.TabIndex = 1;
            this.chooseButton.Text = StringTable.GetString84();
            this.chooseButton.UseVisualStyleBackColor = true;
            this.abortButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.abortButton.Location = new System.Drawing.Point(13, 117);
            this.abortButton.Name = StringTable.GetString85();
            this.abortButton.Size = new System.Drawing.Size(75, 23);
            this.abortButton.TabIndex = 2;
            this.abortButton.Text = StringTable.GetString86();
            this.abortButton.UseVisualStyleBackColor = true;
            this.readerPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.readerPictureBox.Image = PresTacho.Properties.Resources.card_reader;
            this.readerPictureBox.InitialImage = null;
            this.readerPictureBox.Location = new System.Drawing.Point(13, 13);
            this.readerPictureBox.Name = StringTable.GetString87();
            this.readerPictureBox.Size = new System.Drawing.Size(99, 71);
            this.readerPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.readerPictureBox.TabIndex = 3;
            this.readerPictureBox.TabStop = false;
            this.descriptionLabel.CausesValidation = false;
            this.descriptionLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this.descriptionLabel.Location = new System.Drawing.Point(118, 13);
            this.descriptionLabel.Name = StringTable.GetString88();
            this.descriptionLabel.Size = new System.Drawing.Size(248, 71);
            this.descriptionLabel.TabIndex = 4;
            this.descriptionLabel.Text = StringTable.GetString89();
            this.refreshButton.Location = new System.Drawing.Point(208, 117);
            this.refreshButton.Name = StringTable.GetString90();
            this.refreshButton.Size = new System.Drawing.Size(75, 23);
            this.refreshButton.TabIndex = 5;
            this.refreshButton.Text = StringTable.GetString84();
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 152);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.readerPictureBox);
            this.Controls.Add(this.abortButton);
            this.Controls.Add(this.chooseButton);
            this.Controls.Add(this.deviceComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.GetString31())));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringTable.GetString91();
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringTable.GetString33();
            ((System.ComponentModel.ISupportInitialize)(this.readerPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Signature of the refresh callback, which returns the current device names.
        /// </summary>
        public delegate string[] RefresherHandler();
    }
}
