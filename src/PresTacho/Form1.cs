namespace PresTacho
{
    using App.Strings2;
    using Almero.Quick;
    using PresTacho.Controls;
    using PresTacho.Models;
    using PresTacho.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class Form1 : Form, IRoot
    {
        private static readonly int WsExLayered = 524288;
        private static readonly int WsExComposited = 33554432;
        private System.ComponentModel.IContainer components;
        private readonly SettingsStore settingsStore = new SettingsStore(Settings.Default.ConfigFileName);
        private readonly DownloadService downloadService = new DownloadService();

        public Form1()
        {
            InitializeComponent();
            Version version = new Version(Application.ProductVersion);
            Text = Application.ProductName + StringTable.GetString92() + version.ToString(3);
            Navigator n2;
            n2 = new Navigator(this);
            Configuration c = null;
            try
            {
                c = settingsStore.A();
                downloadService.SetConfiguration(c);
            }
            catch
            {
                c = Configuration.Default;
                downloadService.SetConfiguration(c);
            }
            NavigationState navigationState = new NavigationState();
            n2.RegisterRoute(StringTable.GetString93(), new StatusView(n2, this.downloadService) { Dock = DockStyle.Fill });
            n2.RegisterRoute(StringTable.GetString94(), new ConfigView(n2, this.downloadService, navigationState) { Dock = DockStyle.Fill });
            n2.RegisterRoute(StringTable.GetString95(), new DiagnosticsView(n2, this.downloadService, navigationState));
            n2.OpenRoute(StringTable.GetString94(), new object[0]);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams ac = base.CreateParams;
                ac.ExStyle |= WsExLayered | WsExComposited;
                return ac;
            }
        }

        private void Form1_FormClosing(object b, FormClosingEventArgs c)
        {
            settingsStore.A(downloadService.GetConfiguration());
            Settings.Default.Save();
            downloadService.ResetAttempts();
            NLog.LogManager.Flush();
        }

        void IRoot.ResumeLayout()
        {
            ResumeLayout();
        }

        void IRoot.SuspendLayout()
        {
            SuspendLayout();
        }

        object IRoot.Invoke(System.Delegate d)
        {
            return Invoke(d);
        }

        Control.ControlCollection IRoot.Controls => base.Controls;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.SuspendLayout();
            resources.ApplyResources(this, StringTable.GetString96());
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.Name = StringTable.GetString97();
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
