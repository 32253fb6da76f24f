/*
 * Keeps an in-memory list of saved server locations (name, address, port), shows it in an embedded
 * grid control and reads and writes it through DSRCLocation.Load/Save at a fixed path from the
 * string table. LoadLocations fills the list and puts the entry flagged LastActive back into the
 * address, port and name boxes; adding, deleting and connecting then rewrite the file.
 * Double-clicking a grid row copies it into the text boxes and makes it the location that the
 * Connect click marks as active. Two combo boxes give the host a Sleep value and a HistoryMinutes
 * value, and SetLayout sets localised labels and chooses button images by owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App.Strings2;
using Almero.Quick;
using NLog;
using PresTacho.Properties;
using PresTacho.Views.Login.Models;

namespace PresTacho.Views.Login
{
    public class LocationCTRL : UserControl
    {
        public static Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Indexed by ConnectionQuality, so it must have one entry for each item in
        /// ComboItemsConnectionQuality (three each).
        /// </summary>
        private static readonly int[] SleepValues = new[]
        {
            1000, 5000, 10000
        };
        public LocationCTRL()
        {
            InitializeComponent();
            // The grid control raises these two events; here they are routed to the handlers that
            // fill the text boxes and that delete a row.
            locationViewCTRL1.OnItemDoubleClick += new EventHandler(ServerTableView_ItemDoubleClick);
            locationViewCTRL1.OnDelete_Click += new EventHandler(btnDelete_Click);
            comboBox2.Items.AddRange(HistoryOptions);
            // Selecting the first option makes HistoryMinutes start at 180 and means it never
            // reads an empty selection.
            comboBox2.SelectedItem = comboBox2.Items[0];
        }
        /// <summary>
        /// Maps the chosen quality index to a value, for example index 1 gives 5000; before any
        /// selection the index is 0, giving 1000.
        /// </summary>
        public int Sleep { get { return SleepValues[ConnectionQuality]; } }
        private int ConnectionQuality;
        /// <summary>
        /// The combo box is a DropDownList filled only with HistoryOption items, so the cast finds
        /// one of 180, 90, 30 or 10.
        /// </summary>
        public int HistoryMinutes { get { return (comboBox2.SelectedItem as HistoryOption).Minutes; } }
        private static readonly string[] ComboItemsConnectionQuality = new[]
        {
            PresTacho.LanGen.Strings.MFConnectionQuality0,
            PresTacho.LanGen.Strings.MFConnectionQuality1,
            PresTacho.LanGen.Strings.MFConnectionQuality2,
        };
        private static readonly HistoryOption[] HistoryOptions = new[]
        {
            new HistoryOption(180),
            new HistoryOption(90),
            new HistoryOption(30),
            new HistoryOption(10)
        };
        private class HistoryOption
        {
            public readonly int Minutes;
            public HistoryOption(int value)
            {
                Minutes = value;
            }
            public override string ToString()
            {
                // Join treats the separator as the glue between two parts, so the display text is
                // the minutes, then the separator, then the suffix string.
                return string.Join(StringTable.GetString24(), Minutes, StringTable.GetString21());
            }
        }
        public event EventHandler ConnectionQualityChange;
        private void ConnectionQuality_Change(object sender, EventArgs e)
        {
            try
            {
                // The combo box index is stored as it is and later used directly as an index into
                // SleepValues.
                ConnectionQuality = cmbSpeed.SelectedIndex;
                // The event is raised only after the new index is stored, so handlers reading
                // Sleep get the new value.
                if (ConnectionQualityChange != null)
                    ConnectionQualityChange(this, null);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, StringTable.GetString177());
            }
        }

        public override Color BackColor
        {
            set {
                backColorValue = value;
                // The value is also sent to the grid as both its back colour and its MainGrid
                // colour so the whole control has one background.
                base.BackColor = value;
                locationViewCTRL1.BackColor = value;
                locationViewCTRL1.MainGrid = value;
                Invalidate();
            }
            get
            {
                return backColorValue;
            }
        }
        public Color HelperColor
        {
            set
            {
                locationViewCTRL1.HelperColor = value;
                Invalidate();
            }
            get
            {
                return locationViewCTRL1.HelperColor;
            }
        }
        /// <summary>
        /// Owner is expected to match one of the values in ownerNames.
        /// </summary>
        public void SetLayout(string owner)
        {
            // Stored before the labels and images are set, so the owner check below uses the same
            // value.
            _ApplicationOwner = owner;
            tTip.SetToolTip(btnConnect, PresTacho.LanGen.Strings.MFConfigurationConnectToolTip);
            tTip.SetToolTip(btnServersAdd, PresTacho.LanGen.Strings.MFServerAddToolTip);
            ThreadSafe.TextSet(lblServerName, PresTacho.LanGen.Strings.MFConnectionServerName.ToUpper());
            ThreadSafe.TextSet(lblIPAddress, PresTacho.LanGen.Strings.MFConfigurationAddressIPLab.ToUpper());
            ThreadSafe.TextSet(lblPort, PresTacho.LanGen.Strings.MFConfigurationPortLab.ToUpper());
            ThreadSafe.TextSet(lblSleep, PresTacho.LanGen.Strings.MFConnectionQualityName.ToUpper());
            ThreadSafe.CBValuesSet(cmbSpeed, ComboItemsConnectionQuality);
            ThreadSafe.TextSet(labelx2, PresTacho.LanGen.Strings.ArchiveLabel.ToUpper());
            // An owner that matches neither entry keeps the images loaded in InitializeComponent.
            if (owner == ownerNames[0])
            {
                ThreadSafe.BackImageSet(btnConnect, Resources.TALVELIA_DSRCServerConnect);
                ThreadSafe.BackImageSet(btnServersAdd, Resources.TALVELIA_DSRCServerAdd);
            }
            if (_ApplicationOwner == ownerNames[1])
            {
                ThreadSafe.BackImageSet(btnConnect, Resources.IXVARO_DSRCServerConnect);
                ThreadSafe.BackImageSet(btnServersAdd, Resources.IXVARO_DSRCServerAdd);
            }
        }
        /// <summary>
        /// Value is expected to match one of the values in ownerNames.
        /// </summary>
        public string ApplicationOwner
        {
            get { return _ApplicationOwner; }
            set
            {
                _ApplicationOwner = value;
                // SetLayout assigns the field again and reapplies the tooltips, labels and images.
                SetLayout(_ApplicationOwner);
            }
        }
        public string Address
        {
            set
            {
                _Address = value;
                // Writing the text box fires txtAdress_TextChanged, which stores the same text
                // into _Address again.
                ThreadSafe.TextSet(txtAdress, _Address);
            }
            get
            {
                return _Address;
            }
        }
        public int Port
        {
            set
            {
                _Port = value;
                // Writing the text box fires txtPort_TextChanged, which parses the text back into
                // _Port.
                ThreadSafe.TextSet(txtPort, _Port.ToString());
            }
            get
            {
                return _Port;
            }
        }
        /// <summary>
        /// Call this Method once at start of the Application to Read existing Locations File
        /// </summary>
        public void LoadLocations()
        {
            // The list is cleared first, so calling this again replaces the entries instead of
            // adding duplicates.
            Locations.Clear();
            var Locs = DSRCLocation.Load(StringTable.GetString164());
            // When Load returns null the list stays empty and the grid is left as it was.
            if (Locs != null)
            {
                Locations.AddRange(Locs);
                locationViewCTRL1.SetItems(Locs);
                locationViewCTRL1.ShowValues();
            }
            // Only the first location flagged LastActive is restored; with none, the text boxes
            // keep their values.
            lastUserLoc = Locations.FirstOrDefault(l => l.LastActive);
            if (lastUserLoc != null)
            {
                Address = lastUserLoc.Address;
                Port = lastUserLoc.Port;
                ThreadSafe.TextSet(txtKonum, lastUserLoc.Name);
            }
        }
        /// <summary>
        /// Call this Method to Save Locations File.
        /// <para/>
        /// Normally You don't have to call it manually. It will  work automatically when things change.
        /// </summary>
        public void SaveLocations()
        {
            DSRCLocation.Save(StringTable.GetString164(), Locations.ToArray());
        }

        public event EventHandler Connect;
        private void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // Exactly one location ends up active: all flags are cleared and only the
                // double-clicked or restored location is set again.
                foreach (var location in Locations)
                    location.LastActive = false;
                if (lastUserLoc != null)
                {
                    lastUserLoc.LastActive = true;
                    // The file is written only when a location was chosen; otherwise the cleared
                    // flags stay in memory only.
                    SaveLocations();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, StringTable.GetString178());
            }
            // Raised outside the try block, so the host still gets Connect when saving fails.
            if (Connect != null)
                Connect(this, null);
        }

        private void btnServersAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // A port box text that is not an integer makes Convert.ToInt32 throw; the catch
                // below logs it and nothing is added.
                var NewLoc = new DSRCLocation(ThreadSafe.TextGet(txtKonum), ThreadSafe.TextGet(txtAdress), Convert.ToInt32(ThreadSafe.TextGet(txtPort)));
                // Names are compared with the default case-sensitive Equals; a duplicate name
                // keeps the stored entry and ignores the new address and port, though the file is
                // still saved.
                if (!Locations.Any(l => l.Name.Equals(NewLoc.Name)))
                    Locations.Add(NewLoc);
                SaveLocations();
                locationViewCTRL1.SetItems(Locations.ToArray());
                locationViewCTRL1.ShowValues();
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, StringTable.GetString179());
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (locationViewCTRL1.SelectedItem != null)
            {
                int RowIndex = locationViewCTRL1.SelectedRowIndex;
                // The selected row index is used to look up the entry in the grid's own item
                // array, and that object is removed from the list.
                DSRCLocation Location = locationViewCTRL1.GetItems()[RowIndex];
                Locations.Remove(Location);
                // The grid is refreshed from the list before the file is saved, so the view
                // changes even if Save fails.
                locationViewCTRL1.SetItems(Locations.ToArray());
                locationViewCTRL1.ShowValues();
                SaveLocations();
            }
        }
        private void ServerTableView_ItemDoubleClick(object sender, EventArgs e)
        {
            if (locationViewCTRL1.SelectedItem != null)
            {
                ThreadSafe.TextSet(txtKonum, locationViewCTRL1.SelectedItem[(int)LocationView.Table.Konum]);
                Address = locationViewCTRL1.SelectedItem[(int)LocationView.Table.IP];
                Port = Convert.ToInt32(locationViewCTRL1.SelectedItem[(int)LocationView.Table.Port]);
                // Looks up the location by address and port through Match; when several share
                // both, the first in the list wins.
                lastUserLoc = Locations.First(Match);
            }
        }

        bool Match(DSRCLocation rec)
        {
            // Compares with the address and port just set from the grid row, not with the row's
            // name.
            return rec.Address.Equals(Address)  && rec.Port == Port;
        }
        private void txtAdress_TextChanged(object sender, EventArgs e)
        {
            _Address = txtAdress.Text;
        }

        private void txtPort_TextChanged(object sender, EventArgs e)
        {
            // TryParse also fails on overflow, for example "99999999999", which resets _Port to 0.
            if (!int.TryParse(txtPort.Text, out _Port))
            {
                _Port = 0;
                // Non-numeric text such as "abc" is replaced by "0", which fires this handler
                // again and then parses; an empty box is left empty with _Port at 0.
                if (txtPort.Text.Length > 0)
                    txtPort.Text = _Port.ToString();
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates, positions and sizes the child controls, sets names and texts from the string
        /// table and connects the click, text-change and selection handlers before layout resumes.
        /// </summary>
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocationCTRL));
            lblServerName = new System.Windows.Forms.Label();
            txtKonum = new System.Windows.Forms.TextBox();
            btnServersAdd = new System.Windows.Forms.Button();
            lblSleep = new System.Windows.Forms.Label();
            lblIPAddress = new System.Windows.Forms.Label();
            cmbSpeed = new System.Windows.Forms.ComboBox();
            btnConnect = new System.Windows.Forms.Button();
            txtPort = new System.Windows.Forms.TextBox();
            lblPort = new System.Windows.Forms.Label();
            txtAdress = new System.Windows.Forms.TextBox();
            tTip = new System.Windows.Forms.ToolTip(components);
            labelx2 = new System.Windows.Forms.Label();
            comboBox2 = new System.Windows.Forms.ComboBox();
            locationViewCTRL1 = new PresTacho.Views.Login.LocationViewCTRL();
            SuspendLayout();
            lblServerName.AutoSize = true;
            lblServerName.Font = new System.Drawing.Font(StringTable.GetString156(), 14.25F);
            lblServerName.ForeColor = System.Drawing.Color.Black;
            lblServerName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            lblServerName.Location = new System.Drawing.Point(-4, 87);
            lblServerName.Name = StringTable.GetString180();
            lblServerName.Size = new System.Drawing.Size(61, 24);
            lblServerName.TabIndex = 49;
            lblServerName.Text = StringTable.GetString181();
            txtKonum.Font = new System.Drawing.Font(StringTable.GetString156(), 14.25F);
            txtKonum.Location = new System.Drawing.Point(0, 114);
            txtKonum.Name = StringTable.GetString182();
            txtKonum.Size = new System.Drawing.Size(159, 29);
            txtKonum.TabIndex = 50;
            btnServersAdd.BackColor = System.Drawing.Color.Transparent;
            btnServersAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString183())));
            btnServersAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            btnServersAdd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            btnServersAdd.Location = new System.Drawing.Point(89, 173);
            btnServersAdd.Name = StringTable.GetString184();
            btnServersAdd.Size = new System.Drawing.Size(66, 66);
            btnServersAdd.TabIndex = 56;
            btnServersAdd.UseVisualStyleBackColor = false;
            btnServersAdd.Click += new System.EventHandler(btnServersAdd_Click);
            lblSleep.AutoSize = true;
            lblSleep.Font = new System.Drawing.Font(StringTable.GetString156(), 14.25F);
            lblSleep.ForeColor = System.Drawing.Color.Black;
            lblSleep.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            lblSleep.Location = new System.Drawing.Point(161, 87);
            lblSleep.Name = StringTable.GetString185();
            lblSleep.Size = new System.Drawing.Size(137, 24);
            lblSleep.TabIndex = 51;
            lblSleep.Text = StringTable.GetString186();
            lblIPAddress.AutoSize = true;
            lblIPAddress.Font = new System.Drawing.Font(StringTable.GetString156(), 14.25F);
            lblIPAddress.ForeColor = System.Drawing.Color.Black;
            lblIPAddress.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            lblIPAddress.Location = new System.Drawing.Point(-4, 0);
            lblIPAddress.Name = StringTable.GetString187();
            lblIPAddress.Size = new System.Drawing.Size(120, 24);
            lblIPAddress.TabIndex = 45;
            lblIPAddress.Text = StringTable.GetString188();
            cmbSpeed.BackColor = System.Drawing.Color.White;
            cmbSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbSpeed.Font = new System.Drawing.Font(StringTable.GetString156(), 14.25F);
            cmbSpeed.FormattingEnabled = true;
            cmbSpeed.Location = new System.Drawing.Point(165, 114);
            cmbSpeed.Name = StringTable.GetString189();
            cmbSpeed.Size = new System.Drawing.Size(159, 32);
            cmbSpeed.TabIndex = 52;
            cmbSpeed.SelectedIndexChanged += new System.EventHandler(ConnectionQuality_Change);
            btnConnect.BackColor = System.Drawing.Color.Transparent;
            btnConnect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString190())));
            btnConnect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            btnConnect.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            btnConnect.Location = new System.Drawing.Point(-1, 173);
            btnConnect.Name = StringTable.GetString191();
            btnConnect.Size = new System.Drawing.Size(66, 66);
            btnConnect.TabIndex = 55;
            btnConnect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnConnect.UseVisualStyleBackColor = false;
            btnConnect.Click += new System.EventHandler(btnConnect_Click);
            txtPort.Font = new System.Drawing.Font(StringTable.GetString156(), 14.25F);
            txtPort.Location = new System.Drawing.Point(165, 27);
            txtPort.Name = StringTable.GetString192();
            txtPort.Size = new System.Drawing.Size(159, 29);
            txtPort.TabIndex = 48;
            txtPort.TextChanged += new System.EventHandler(txtPort_TextChanged);
            lblPort.AutoSize = true;
            lblPort.Font = new System.Drawing.Font(StringTable.GetString156(), 14.25F);
            lblPort.ForeColor = System.Drawing.Color.Black;
            lblPort.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            lblPort.Location = new System.Drawing.Point(161, 0);
            lblPort.Name = StringTable.GetString193();
            lblPort.Size = new System.Drawing.Size(148, 24);
            lblPort.TabIndex = 47;
            lblPort.Text = StringTable.GetString194();
            txtAdress.Font = new System.Drawing.Font(StringTable.GetString156(), 14.25F);
            txtAdress.Location = new System.Drawing.Point(0, 27);
            txtAdress.Name = StringTable.GetString195();
            txtAdress.Size = new System.Drawing.Size(159, 29);
            txtAdress.TabIndex = 46;
            txtAdress.TextChanged += new System.EventHandler(txtAdress_TextChanged);
            labelx2.AutoSize = true;
            labelx2.Font = new System.Drawing.Font(StringTable.GetString156(), 14.25F);
            labelx2.ForeColor = System.Drawing.Color.Black;
            labelx2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            labelx2.Location = new System.Drawing.Point(161, 173);
            labelx2.Name = StringTable.GetString196();
            labelx2.Size = new System.Drawing.Size(137, 24);
            labelx2.TabIndex = 53;
            labelx2.Text = StringTable.GetString186();
            comboBox2.BackColor = System.Drawing.Color.White;
            comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBox2.Font = new System.Drawing.Font(StringTable.GetString156(), 14.25F);
            comboBox2.FormattingEnabled = true;
            comboBox2.Location = new System.Drawing.Point(165, 200);
            comboBox2.Name = StringTable.GetString197();
            comboBox2.Size = new System.Drawing.Size(159, 32);
            comboBox2.TabIndex = 54;
            locationViewCTRL1.BackColor = System.Drawing.Color.Gainsboro;
            locationViewCTRL1.HelperColor = System.Drawing.Color.Gray;
            locationViewCTRL1.Location = new System.Drawing.Point(0, 255);
            locationViewCTRL1.MainGrid = System.Drawing.Color.Empty;
            locationViewCTRL1.MaxColumnWidth = 200;
            locationViewCTRL1.MaximumSize = new System.Drawing.Size(326, 188);
            locationViewCTRL1.Name = StringTable.GetString198();
            locationViewCTRL1.Size = new System.Drawing.Size(326, 188);
            locationViewCTRL1.TabIndex = 57;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(comboBox2);
            Controls.Add(labelx2);
            Controls.Add(locationViewCTRL1);
            Controls.Add(lblServerName);
            Controls.Add(txtKonum);
            Controls.Add(btnServersAdd);
            Controls.Add(lblSleep);
            Controls.Add(lblIPAddress);
            Controls.Add(cmbSpeed);
            Controls.Add(btnConnect);
            Controls.Add(txtPort);
            Controls.Add(lblPort);
            Controls.Add(txtAdress);
            Name = StringTable.GetString199();
            Size = new System.Drawing.Size(324, 443);
            ResumeLayout(false);
            PerformLayout();
        }
        /// <summary>
        /// The working copy of the locations; the grid and the saved file are both rebuilt from it.
        /// </summary>
        private List<DSRCLocation> Locations = new List<DSRCLocation>();
        /// <summary>
        /// Set by LoadLocations or by a row double-click, and read by the Connect click to choose
        /// the active location.
        /// </summary>
        private DSRCLocation lastUserLoc = null;
        /// <summary>
        /// SetLayout compares the owner only with entries 0 and 1 of this array.
        /// </summary>
        internal static readonly string[] ownerNames = new[]
        {
            StringTable.GetString200(),
            StringTable.GetString201()
        };
        internal Color backColorValue;
        private string _ApplicationOwner;
        private string _Address;
        private int _Port;
        IContainer components;
        Label lblServerName;
        TextBox txtKonum;
        Button btnServersAdd;
        Label lblSleep;
        Label lblIPAddress;
        ComboBox cmbSpeed;
        Button btnConnect;
        TextBox txtPort;
        Label lblPort;
        TextBox txtAdress;
        ToolTip tTip;
        public LocationViewCTRL locationViewCTRL1;
        Label labelx2;
        ComboBox comboBox2;
    }
}
