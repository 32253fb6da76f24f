/*
 * Main window and root of view navigation. The constructor loads the saved configuration into a
 * shared DownloadService, registers three views with a Navigator that drives this form through
 * IRoot, and opens the configuration view first. Closing the form writes the configuration and
 * application settings back, resets the service's attempts and flushes NLog.
 */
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
        /// <summary>
        /// Win32 extended window style flags for layered and composited windows, OR-ed into
        /// CreateParams.
        /// </summary>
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
            Navigator navigator = new Navigator(this);
            Configuration configuration = null;
            try
            {
                configuration = settingsStore.Load();
                downloadService.SetConfiguration(configuration);
            }
            catch
            {
                // Any failure while loading falls back to the default configuration, so the
                // service always has a configuration before the views are built.
                configuration = Configuration.Default;
                downloadService.SetConfiguration(configuration);
            }
            // One NavigationState instance is shared by the config and diagnostics views.
            NavigationState navigationState = new NavigationState();
            navigator.RegisterRoute(StringTable.GetString93(), new StatusView(navigator, this.downloadService) { Dock = DockStyle.Fill });
            navigator.RegisterRoute(StringTable.GetString94(), new ConfigView(navigator, this.downloadService, navigationState) { Dock = DockStyle.Fill });
            navigator.RegisterRoute(StringTable.GetString95(), new DiagnosticsView(navigator, this.downloadService, navigationState));
            // Opens the same route key that was registered for ConfigView.
            navigator.OpenRoute(StringTable.GetString94(), new object[0]);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                // Adds both styles to whatever the base form requests, so composited painting
                // covers the window and its child controls.
                createParams.ExStyle |= WsExLayered | WsExComposited;
                return createParams;
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the service's current configuration through the same store it was loaded from,
            // then saves the application settings.
            settingsStore.Save(downloadService.GetConfiguration());
            Settings.Default.Save();
            downloadService.ResetAttempts();
            // Writes out buffered log events before the process ends.
            NLog.LogManager.Flush();
        }

        /// <summary>
        /// The explicit IRoot members forward to the Form's own methods, so Navigator can control
        /// layout, thread marshalling and the control collection without a direct Form reference.
        /// </summary>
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
