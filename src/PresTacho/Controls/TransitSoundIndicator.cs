/*
 * Shows a tacho reading as a status icon, a description and a code, and plays a notification sound
 * when the reading's status is not a pass state. Setting Transit stores the reading and starts any
 * sound on the thread that set it, then updates the child controls through
 * ThreadSafe.ControlAction; a null reading hides the whole control. The mute picture toggles sound
 * on left click and opens a context menu on right click, whose items toggle sound or open
 * SettingsForm to pick another sound set. The player comes from the configuration, and the status
 * images come from the icon properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App.Strings2;
using Almero.Quick;
using PresTacho.LanGen;
using PresTacho.Models;
using PresTacho.Notifications;
using PresTacho.Properties;
using PresTacho.Views;

namespace PresTacho.Controls
{
    using Strings = PresTacho.LanGen.Strings;

    /// <summary>
    ///		Komponenta má zajistit funkci stavového indikátoru neboli ukazatele stavu jízdní doby.
    /// </summary>
    internal class TransitSoundIndicator : UserControl
    {
        #region				STATICKÉ OBRÁZKY

        /// <summary>
        ///		Statické pole pro obrázky indikátoru.
        /// </summary>
        static Image[] StatusIndicatorImages = new Image[3];

        #endregion			STATICKÉ OBRÁZKY
        #region				STATICKÉ INSTANCE

        /// <summary>
        ///		Statická instance poskytovatele notifikací.
        /// </summary>
        private static readonly INotificationProvider NotificationManager = new DefaultNotificationProvider();

        #endregion			STATICKÉ INSTANCE


        #region				PRIVÁTNÍ PROSTORY

        /// <summary>
        ///     Privátní soubor hudby pro notifikaci.
        /// </summary>
        INotificationPlayer mPlayer = NotificationManager.GetNotificationPlayer(NotificationManager.AllPlayers.First());

        /// <summary>
        ///		Privátní příznak zapnutí signalizace.
        /// </summary>
        protected bool notificationsEnabled = true;

        /// <summary>
        ///		Privátní barva pozadí.
        /// </summary>
        protected internal Color backdropColor = Color.Transparent;

        /// <summary>
        ///		Aktuální stav jízdy.
        /// </summary>
        private TransitStatus currentTransit;

        /// <summary>
        ///		Předvolby indikátoru.
        /// </summary>
        private Configuration mConfig;

        /// <summary>
        ///		Kontextové menu notifikací.
        /// </summary>
        private readonly ContextMenuStrip notificationMenu;

        /// <summary>
        ///		Aktuální záznam jízdy.
        /// </summary>
        private TachoReading mTransit;

        private IContainer components;
        private Label LblStatus;
        private PictureBox IconImage;
        private PictureBox MuteImage;
        private Label LblTimeLeft;

        #endregion			PRIVÁTNÍ PROSTORY

        #region				ENUMERATIVNÍ TYPY

        /// <summary>
        ///		Indexy obrázků indikátoru.
        /// </summary>
        private enum IconSlot
        {
            /// <summary>
            /// Slot numbers are indices into StatusIndicatorImages. SetStatus_Thread also casts a
            /// valid TransitStatus straight to int and uses it as an index into the same array, so
            /// a valid status must have a value of 0 to 2 to reach an image.
            /// </summary>
            Ok = 0,
            Alert = 1,
            Stop = 2,
        }

        #endregion			ENUMERATIVNÍ TYPY



        /// <summary>
        /// Konstruktor uživatelského prvku
        /// </summary>
        public TransitSoundIndicator()
        {
            InitializeComponent();

            // Item 0 is the sound toggle. OnMouseLeftClick reads Items[0] to rewrite its text and
            // image, so any new item must be added after it.
            notificationMenu = new ContextMenuStrip();
            var disableNotification = notificationMenu.Items.Add(Strings.MenuItemDisableNotification);
            disableNotification.Image = Resources.SoundOff;
            disableNotification.Click += EventDisableNotification;
            var changeNotification = notificationMenu.Items.Add(Strings.MenuItemChangeNotification);
            changeNotification.Image = Resources.prestacho_sound_25x25;
            changeNotification.Click += EventChangeNotification;

            // Nastaví se neviditelnost indikátoru.
            Visible = false;
            // Loads the player chosen by the field initializer, which is the first entry of
            // AllPlayers. Setting ActiveConfiguration may replace this player.
            mPlayer.Load();
        }

        /// <summary>
        ///		Událost při kliku na položku pro změnu notifikace.
        /// </summary>
        /// <param name="sender">Objekt vyvolávající událost.</param>
        /// <param name="e">Parametry události.</param>
        private void EventChangeNotification(object sender, EventArgs e)
        {
            // The dialog gets the current configuration and the current player's name. After OK,
            // the player is looked up again from mConfig.NotificationSoundSet, with no default
            // player passed, unlike the ActiveConfiguration setter. The dialog is disposed
            // whatever the result.
            var settingForm = new SettingsForm(ActiveConfiguration, NotificationManager, Notificator.Name);
            if (settingForm.ShowDialog() == DialogResult.OK)
            {
                // Zaregistruje aktualní hudební zvukový set:
                Notificator = NotificationManager.GetNotificationPlayer(mConfig.NotificationSoundSet);
                Notificator.Load();
            }
            settingForm.Dispose();
        }

        #region			...TRIGGERING METHODS...

        /// <summary>
        ///		Metoda pro vstupní stav indikátoru.
        /// </summary>
        private void Initiate()
        {
            // Přepne se viditelnost indikátoru.
            ThreadSafe.ControlAction(this, SetVisibility);
        }

        /// <summary>
        ///		Metoda v případě změny viditelnosti indikátoru.
        /// </summary>
        /// <param name="visible">Viditelnost indikátoru.</param>
        private void VisibleChange(bool visible)
        {
            ThreadSafe.ControlAction(this, actionControl =>
            {
                IconImage.Visible = visible;
                LblTimeLeft.Visible = visible;
                LblStatus.Visible = visible;
            });
        }

        /// <summary>
        ///		Metoda v případě okamžité změny stavu tlačítka vidět.
        /// </summary>
        /// <param name="transit">Záznam jízdy.</param>
        private void SetStatus(TachoReading transit)
        {
            // The sound is decided here, before the control is updated, and only for a non-null
            // reading while notifications are enabled. currentTransit keeps the last non-null
            // status, so a null reading leaves it unchanged.
            if (transit != null)
            {
                currentTransit = transit.Status;
                if (notificationsEnabled)
                {
                    SetDataNegativeAnswer();
                }
            }

            // Provede se změna v hlavním vlákně.
            ThreadSafe.ControlAction(this, control => SetStatus_Thread(control, transit));
        }

        /// <summary>
        ///     Metoda provedena v hlavním vlákně, promítne záznam jízdy do indikátoru.
        /// </summary>
        /// <param name="control">Vlastnící instance indikátoru.</param>
        /// <param name="transit">Záznam jízdy.</param>
        private void SetStatus_Thread(Control control, TachoReading transit)
        {
            var owner = control as TransitSoundIndicator;
            SuspendLayout();
            // A null reading only hides the indicator. The labels and icon keep their last values
            // until a new reading arrives.
            if (transit == null)
            {
                owner.Visible = false;
            }
            else
            {
                LblStatus.Text = transit.Description;
                LblTimeLeft.Text = transit.Code;
                // Example: a status that is valid and cast to 1 shows the AlertIcon image, while
                // any status that fails IsValid falls back to slot 2, the StopIcon image.
                int iBackImg = transit.Status.IsValid() ? (int) transit.Status : (int) IconSlot.Stop;
                IconImage.Image = StatusIndicatorImages[iBackImg];
                // VisibleChange comes last because the two labels start hidden in
                // InitializeComponent and only appear with the first non-null reading.
                IconImage.Refresh();
                owner.Visible = true;
                VisibleChange(true);
            }

            // The updates are batched between SuspendLayout and ResumeLayout(false). PerformLayout
            // then lays out the auto-sized labels once.
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion		...TRIGGERING METHODS...

        #region			...TRIGGERING PROPERTIES...

        /// <summary>
        ///		Aktuální záznam jízdy zobrazený indikátorem.
        /// </summary>
        public TachoReading Transit
        {
            get { return mTransit; }
            set
            {
                // The comparison is by reference. Assigning the same object again neither replays
                // the sound nor refreshes the display, while a new object with equal contents does
                // both.
                if (!ReferenceEquals(value, mTransit))
                {
                    mTransit = value;
                    SetStatus(value);
                }
            }
        }

        public override Color BackColor
        {
            get => base.BackColor;
            set => base.BackColor = value;
        }
        #endregion		...TRIGGERING PROPERTIES...

        #region			...DATA TRIGGERING METHODS...

        /// <summary>
        ///		Metoda pro případ negativní odpovědi a následné akce.
        /// </summary>
        private void SetDataNegativeAnswer()
        {
            // Provede se zapnutí akustické notifikace při neprůjezdném stavu.
            if (!currentTransit.IsPass())
            {

                // Every non-pass status other than ALERT plays the stop sound.
                if (currentTransit == TransitStatus.ALERT)
                {
                    Notificator.PlayAlert();
                }
                else
                {
                    Notificator.PlayStop();
                }

            }
        }

        #endregion		...DATA TRIGGERING METHODS...

        #region			...EVENT HANDLES...

        /// <summary>
        /// Událost vyvolaná kliknutím myši.
        /// </summary>
        /// <param name="sender">Objekt vyvolávající událost.</param>
        /// <param name="e">Parametry události.</param>
        private void OnMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                OnMouseLeftClick();
            }
            else if (e.Button == MouseButtons.Right)
            {
                // The menu opens at the click point, given relative to the clicked control.
                // OnMouseClick is attached only to MuteImage.
                notificationMenu.Show((Control) sender, e.Location);
            }
        }

        #endregion		...EVENT HANDLES..

        #region			...ACTIONS...

        /// <summary>
        /// Metoda provede akci jednoho kliknutí
        /// </summary>
        private bool OnMouseLeftClick()
        {
            // Any sound that is playing is stopped first, so muting takes effect at once. Going
            // through the IsNotificationEnabled setter also swaps the mute picture.
            Notificator.Stop();
            IsNotificationEnabled = !IsNotificationEnabled;

            // The menu item offers the opposite action. While sound is on it reads "disable" with
            // the SoundOff image, and while sound is off it reads "enable" with the SoundOn image.
            var menu = notificationMenu.Items[0];
            if (IsNotificationEnabled)
            {
                menu.Text = Strings.MenuItemDisableNotification;
                menu.Image = Resources.SoundOff;
            }
            else
            {
                menu.Text = Strings.MenuItemEnableNotification;
                menu.Image = Resources.SoundOn;
            }
            return IsNotificationEnabled;
        }

        /// <summary>
        /// Událost děje v případě kliknutí myší na položku pro vypnutí notifikace.
        /// </summary>
        /// <param name="sender">Objekt vyvolávající událost.</param>
        /// <param name="e">Parametry události.</param>
        private void EventDisableNotification(object sender, EventArgs e)
        {
            OnMouseLeftClick();
        }

        #endregion		...ACTIONS...

        /// <summary>
        ///		Metoda přepne viditelnost indikátoru.
        /// </summary>
        /// <param name="control">Ovládací prvek, nad kterým se akce provádí.</param>
        private void SetVisibility(Control control)
        {
            Visible = !Visible;
        }

        /// <summary>
        /// The icon properties write into a static array. Setting OkIcon, AlertIcon or StopIcon on
        /// one indicator therefore changes the images of every indicator.
        /// </summary>
        public Image OkIcon
        {
            get { return StatusIndicatorImages[(int) IconSlot.Ok]; }
            set { StatusIndicatorImages[(int) IconSlot.Ok] = value; }
        }

        public Image AlertIcon
        {
            get { return StatusIndicatorImages[(int) IconSlot.Alert]; }
            set { StatusIndicatorImages[(int) IconSlot.Alert] = value; }
        }

        public Image StopIcon
        {
            get { return StatusIndicatorImages[(int) IconSlot.Stop]; }
            set { StatusIndicatorImages[(int) IconSlot.Stop] = value; }
        }

        /// <summary>
        /// Přístup k předvolbám indikátoru.
        /// </summary>
        public Configuration ActiveConfiguration
        {
            get { return mConfig; }
            set
            {
                mConfig = value;
                // The first entry of AllPlayers is passed as defaultPlayer together with the
                // configured sound set. Unlike the constructor and EventChangeNotification, this
                // setter does not call Load on the player it picks.
                INotificationPlayer defaultPlayer = NotificationManager.GetNotificationPlayer(NotificationManager.AllPlayers.First());
                Notificator = NotificationManager.GetNotificationPlayer(mConfig.NotificationSoundSet, defaultPlayer);
            }
        }
        
        /// <summary>
        ///     Přístup k instanci prehrávače zvuku notifikace.
        /// </summary>
        private INotificationPlayer Notificator
		{
			get { return mPlayer; }
			set { mPlayer = value; }
		}


        /// <summary>
        ///		Příznak zapnutí akustické signalizace.
        /// </summary>
        public bool IsNotificationEnabled
        {
            get => notificationsEnabled;
            set
            {
                // Only the mute picture is updated here. A sound already playing is stopped by
                // OnMouseLeftClick, not by this setter.
                notificationsEnabled = value;
                if (notificationsEnabled)
                {
                    ThreadSafe.BackImageSet(MuteImage, Resources.SoundOn);
                }
                else
                {
                    ThreadSafe.BackImageSet(MuteImage, Resources.SoundOff);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                notificationMenu.Dispose();
                // Stops the current player during disposal, so a sound does not keep playing after
                // the control is gone.
                Notificator.Stop();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a fixed 85x85 status icon on the left. The description label sits at the top
        /// right, and the mute picture and code label sit below it. Both labels start hidden, and
        /// only MuteImage receives mouse clicks.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(TransitSoundIndicator));
            LblStatus = new Label();
            IconImage = new PictureBox();
            MuteImage = new PictureBox();
            LblTimeLeft = new Label();
            ((ISupportInitialize) IconImage).BeginInit();
            ((ISupportInitialize) MuteImage).BeginInit();
            SuspendLayout();
            // 
            // LblStatus
            // 
            LblStatus.AutoSize = true;
            LblStatus.Font = new Font(StringTable.GetString156(), 21.75F, FontStyle.Regular, GraphicsUnit.Point, 238);
            LblStatus.Location = new Point(93, 2);
            LblStatus.Name = StringTable.GetString271();
            LblStatus.Size = new Size(312, 33);
            LblStatus.TabIndex = 0;
            LblStatus.Text = StringTable.GetString272();
            LblStatus.Visible = false;
            // 
            // IconImage
            // 
            IconImage.BackgroundImageLayout = ImageLayout.None;
            IconImage.Image = (Image) resources.GetObject(StringTable.GetString273());
            IconImage.Location = new Point(2, 2);
            IconImage.Name = StringTable.GetString274();
            IconImage.Size = new Size(85, 85);
            IconImage.TabIndex = 1;
            IconImage.TabStop = false;
            // 
            // MuteImage
            // 
            MuteImage.BackgroundImage = (Image) resources.GetObject(StringTable.GetString275());
            MuteImage.BackgroundImageLayout = ImageLayout.Stretch;
            MuteImage.Location = new Point(93, 42);
            MuteImage.Name = StringTable.GetString276();
            MuteImage.Size = new Size(30, 30);
            MuteImage.TabIndex = 2;
            MuteImage.TabStop = false;
            MuteImage.MouseClick += OnMouseClick;
            // 
            // LblTimeLeft
            // 
            LblTimeLeft.AutoSize = true;
            LblTimeLeft.Font = new Font(StringTable.GetString156(), 21.75F, FontStyle.Regular, GraphicsUnit.Point, 238);
            LblTimeLeft.Location = new Point(139, 39);
            LblTimeLeft.Name = StringTable.GetString277();
            LblTimeLeft.Size = new Size(50, 33);
            LblTimeLeft.TabIndex = 3;
            LblTimeLeft.Text = StringTable.GetString159();
            LblTimeLeft.Visible = false;
            // 
            // TransitSoundIndicator
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            BackColor = Color.Transparent;
            Controls.Add(LblTimeLeft);
            Controls.Add(MuteImage);
            Controls.Add(IconImage);
            Controls.Add(LblStatus);
            Name = StringTable.GetString278();
            Size = new Size(408, 93);
            ((ISupportInitialize) IconImage).EndInit();
            ((ISupportInitialize) MuteImage).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
