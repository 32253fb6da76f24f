/*
 * A window that shows a rotating animation while waiting, then shows images one at a time, or an
 * error panel instead. Callers set Images and call RefreshImage. That method builds the
 * DisplayedImages enumerator over the non-null images and shows the first one. Next_Click advances
 * the enumerator and wraps around, and Save calls OnSave. ShowAndStartAnimation and ShowError
 * switch between the animation, the image panel and the error panel, with UI changes routed
 * through Almero.Quick.ThreadSafe.ControlAction. Closing hides the form and restores its original
 * size; only an application exit actually closes it.
 */
using App.Strings2;
using Almero.DSRC.Interface;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PresTacho
{
    public class ImageViewerForm : Form
    {
        /// <summary>
        /// Cursor over the non-null images being cycled. RefreshImage replaces it, and Next_Click
        /// replaces it when it runs past the end.
        /// </summary>
        private IEnumerator<Image> DisplayedImages;
        /// <summary>
        /// Captured at construction; the closing handler restores it, undoing the resizing done by
        /// FitToImage.
        /// </summary>
        private Size origSize;
        /// <summary>
        /// Called by the Save menu item; when it is null, Save does nothing.
        /// </summary>
        public Action OnSave;
        private Image[] images;

        private System.ComponentModel.IContainer components;
        private Panel pnlPrimary;
        private Almero.Quick.Controls.Rotate Rot;
        private Label imgErrLbl;
        private Panel pnlErrorPage;
        private PictureBox imgERR;
        private PictureBox pictureBox;

        readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public ImageViewerForm()
        {
            InitializeComponent();
            PrepareAnimation();
            MenuInit();

            // Keeps the spinner animating only while it is visible.
            Rot.VisibleChanged += (s, a) => (s as Almero.Quick.Controls.Rotate).Animate = (s as Almero.Quick.Controls.Rotate).Visible;

            origSize = Size;

            imgERR.Image = SystemIcons.Error.ToBitmap();
            imgErrLbl.Text = LanGen.Strings.ImageErrorLabel;
            imgErrLbl.TextAlign = ContentAlignment.MiddleLeft;

            Size textSize = TextRenderer.MeasureText(imgErrLbl.Text, imgErrLbl.Font);
            textSize.Height = pnlErrorPage.MaximumSize.Height;

            // The icon width plus the label text plus the label's left margin. If this is narrower
            // than the panel, each child shifts right by half the spare space, which centres the
            // pair. Example: a 400-wide panel with a 50-wide icon, a 10-pixel margin and 200 of
            // text gives 260, so each control moves 70 pixels.
            int ComplWidth = textSize.Width + imgErrLbl.Margin.Horizontal + imgERR.Width;
            if (ComplWidth < pnlErrorPage.Width)
            {
                double x = (pnlErrorPage.Width - ComplWidth) / 2;
                foreach (Control element in pnlErrorPage.Controls)
                {
                    Point t = element.Location;
                    t.X += (int)x;
                    element.Location = t;
                }

                imgErrLbl.Size = textSize;
            }
            else
            {
                // The text is too wide, so the label takes its full maximum size (350 by 50 from
                // the designer).
                imgErrLbl.Size = imgErrLbl.MaximumSize;
            }
        }

        protected virtual void Save_Click(object sender, EventArgs e)
        {
            OnSave?.Invoke();
        }
        /// <summary>
        /// Sets the client area to the image size, capped at the working area of the screen holding
        /// the form. Form_Resize is detached for the duration, so the ClientSize change does not
        /// trigger it, and the local function reattaches it at the end.
        /// </summary>
        private void FitToImage(Image image)
        {
            Resize -= Form_Resize;

            void f(Control form)
            {
                var workingArea = Screen.FromControl(form).WorkingArea;
                Size screensize = workingArea.Size;
                Size size = new Size();
                
                // An image taller than the screen will get a vertical scrollbar, so that bar's
                // width is added to the width; the same applies to an over-wide image and the
                // horizontal bar height. Example: a 1000x1500 image on a 1920x1040 working area
                // gets width 1000 plus the scrollbar width and height capped at 1040.
                bool width_under_control = screensize.Width >= image.Width;
                bool height_under_control = screensize.Height >= image.Height;
                
                size.Width = image.Width;
                if (!height_under_control)
                    size.Width += SystemInformation.VerticalScrollBarWidth;

                size.Height = image.Height;
                if (!width_under_control)
                    size.Height += SystemInformation.HorizontalScrollBarHeight;

                form.ClientSize = new Size()
                {
                    Height = Math.Min(size.Height, screensize.Height),
                    Width = Math.Min(size.Width, screensize.Width),
                };
                form.Refresh();
                Resize += Form_Resize;
            }
            Almero.Quick.ThreadSafe.ControlAction(this, f);
        }

        /// <summary>
        /// At the end of the sequence, a fresh enumerator over the non-null Images restarts from
        /// the first image. If there are none, the picture stays unchanged.
        /// </summary>
        protected virtual void Next_Click(object sender, EventArgs e)
        {
            if (!DisplayedImages.MoveNext())
            {
                DisplayedImages = Images.Where(f => f != null).GetEnumerator();
                if (!DisplayedImages.MoveNext())
                    return;
            }

            Almero.Quick.ThreadSafe.ControlAction(pictureBox, f => pictureBox.Image = DisplayedImages.Current);
        }

        /// <summary>
        /// Replaces any existing context menu. Item 0 is Save and item 1 is Next; RefreshImage
        /// enables or disables Next by that index.
        /// </summary>
        protected void MenuInit()
        {
            if(pictureBox.ContextMenuStrip != null)
            {
                pictureBox.ContextMenuStrip.Dispose();
            }
            pictureBox.ContextMenuStrip = new ContextMenuStrip();
            pictureBox.ContextMenuStrip.Items.Add(LanGen.Strings.IMGFMenuSave, Properties.Resources.IKONA_menu_rozwijane_zapisz);
            pictureBox.ContextMenuStrip.Items[0].Click += Save_Click;
            pictureBox.ContextMenuStrip.Items.Add(LanGen.Strings.IMGFMenuNext, Properties.Resources.next_arrow);
            pictureBox.ContextMenuStrip.Items[1].Click += Next_Click;
        }

        public Image[] Images {
            get {
                return images;
            }
            // The stored array holds copies made here. The previous copies are therefore disposed,
            // while the caller's originals are left alone. Null entries stay null, and a null
            // value clears the array.
            set {
                if (images != null)
                    foreach (Image image in images)
                        image?.Dispose();
                // Mono's PictureBox paints no 24bpp image (a decoded JPEG) on the window: keep 32bpp copies
                images = value?.Select(image => image == null ? null : new Bitmap(image)).ToArray();
            }
        }
        /// <summary>
        /// Shows only the image panel. pictureBox is sized to the image's own pixels so that the
        /// auto-scrolling pnlPrimary can scroll it, and then the window is fitted to the image.
        /// </summary>
        private void StartItteration(Image image)
        {
            void first(Control control)
            {
                Rot.Visible = false;
                pnlErrorPage.Visible = false;
                pnlPrimary.Visible = true;
                pictureBox.Image = image;
                pictureBox.Width = image.Width;
                pictureBox.Height = image.Height;
                pictureBox.ContextMenuStrip.Enabled = true;
                FitToImage(image);
            }
            Almero.Quick.ThreadSafe.ControlAction(this, first);
            Almero.Quick.ThreadSafe.ControlAction(this, f => f.Refresh());
        }

        /// <summary>
        /// nonNullIList is lazy, so Any, Count and GetEnumerator each re-run the filter over the
        /// same array. With no images, the spinner is hidden and the menu disabled, but the error
        /// panel is not shown. Next is enabled only for more than one non-null image: for example,
        /// [a, null, b] counts 2 and enables it.
        /// </summary>
        public void RefreshImage()
        {
            Image[] images = Images;
            IEnumerable<Image> nonNullIList = images?.Where(image => image != null) ?? Enumerable.Empty<Image>();
            
            bool severalImages;

            if (!nonNullIList.Any())
            {
                Almero.Quick.ThreadSafe.ControlAction(Rot, f => Rot.Visible = false);
                Almero.Quick.ThreadSafe.ControlAction(pnlPrimary, f =>
                    {
                        pictureBox.Image = null;
                        pictureBox.ContextMenuStrip.Enabled = false;
                    }
                );
            }
            else
            {
                int nonNullCount = nonNullIList.Count();
                severalImages = nonNullCount != 1;

                void EnableNextImage(Control pb)
                {
                    (pictureBox.ContextMenuStrip.Items[1]).Enabled = severalImages;
                }

                Almero.Quick.ThreadSafe.ControlAction(pictureBox, EnableNextImage);

                DisplayedImages = nonNullIList.GetEnumerator();

                if (DisplayedImages.MoveNext())
                {
                    Image image = DisplayedImages.Current;

                    StartItteration(image);
                }
            }
        }

        /// <summary>
        /// Replaces the spinner image loaded in InitializeComponent and sets a light grey
        /// background.
        /// </summary>
        private void ApplyTalveliaTheme()
        {
            Almero.Quick.ThreadSafe.ControlAction(this, f => f.BackColor = Color.Gainsboro);
            Rot.Image = Properties.Resources.TALVELIA_AnimationImg.Clone() as Image;
        }

        private void PrepareAnimation()
        {
            ApplyTalveliaTheme();
            // Centres the 400 by 400 spinner against the form's outer size; for example, an
            // 816-wide form gives X = 208.
            Almero.Quick.ThreadSafe.LocationSet(Rot, new Point((Width - 400) / 2, (Height - 400) / 2));
        }

        /// <summary>
        /// Clears Images, which disposes the stored copies, hides the spinner and shows the centred
        /// error panel. pnlPrimary's visibility is not changed here.
        /// </summary>
        public void ShowError()
        {
            ShowControl(pnlErrorPage);
            Images = null;
            Almero.Quick.ThreadSafe.ControlAction(Rot, f => Rot.Visible = false);
            Almero.Quick.ThreadSafe.ControlAction(pnlErrorPage, f => f.Visible = true);
        }
        /// <summary>
        /// Sets the title, shows only the centred spinner, and brings the form to the front.
        /// </summary>
        public void ShowAndStartAnimation(string title)
        {
            Almero.Quick.ThreadSafe.ControlAction(this, d => d.Text = title);
            Almero.Quick.ThreadSafe.ControlAction(Rot, f => f.Visible = true);
            Almero.Quick.ThreadSafe.ControlAction(pnlPrimary, f => f.Visible = false);
            Almero.Quick.ThreadSafe.ControlAction(pnlErrorPage, f => f.Visible = false);
            ShowControl(Rot);
            BringToFront();
            Show();
        }
        /// <summary>
        /// The location is computed from the current sizes before the move is dispatched. Example:
        /// an 800-wide client and a 400-wide control give X = 200.
        /// </summary>
        private void ShowControl(Control control)
        {
            Point location = new Point();
            location.X = (ClientSize.Width - control.Width) / 2;
            location.Y = (ClientSize.Height - control.Height) / 2;

            void MoveToLocation(Control c)
            {
                c.Location = location;
            }

            Almero.Quick.ThreadSafe.ControlAction(control, MoveToLocation);
        }
        /// <summary>
        /// Any close other than Application.Exit is cancelled, so the instance survives as a hidden
        /// window. It is reset to an empty picture, its original size and no visible panels.
        /// </summary>
        private void ImageViewerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(e.CloseReason != CloseReason.ApplicationExitCall)
            {
                e.Cancel = true;
            }

            Almero.Quick.ThreadSafe.ControlAction(pictureBox, f => pictureBox.Image = null);
            Almero.Quick.ThreadSafe.ControlAction(pnlErrorPage, f => f.Visible = false);
            Almero.Quick.ThreadSafe.ControlAction(this, f =>
                {
                    f.Size = origSize;
                    f.Hide();
                }
            );
            Almero.Quick.ThreadSafe.ControlAction(pnlPrimary, f => f.Visible = false);
        }

        /// <summary>
        /// Centres pictureBox in the client area, adding scrollbar room on any axis where the panel
        /// is smaller than the picture. Math.Max keeps each coordinate at 0 or above when the
        /// picture is larger. Example: a 1000x800 client with a 600x400 picture that fits gives
        /// (200, 200).
        /// </summary>
        private void Form_Resize(object sender, EventArgs e)
        {
            if (pnlPrimary.Visible)
            {
                bool winW = pnlPrimary.Width >= pictureBox.Width;
                bool winH = pnlPrimary.Height >= pictureBox.Height;
                
                int imageWidth = pictureBox.Width;
                if (!winH)
                    imageWidth += SystemInformation.VerticalScrollBarWidth;
                
                int imageHeight = pictureBox.Height;
                if (!winW)
                    imageHeight += SystemInformation.HorizontalScrollBarHeight;

                Point imagePosition = new Point()
                {
                    X = Math.Max(0, (ClientSize.Width - imageWidth) / 2),
                    Y = Math.Max(0, (ClientSize.Height - imageHeight) / 2)
                };

                pictureBox.Location = imagePosition;
            }
        }

        /// <summary>
        /// The border is resizable only while images are shown; the spinner and error states use a
        /// fixed border.
        /// </summary>
        private void Changed_Visible(object sender, EventArgs e)
        {
            FormBorderStyle = pnlPrimary.Visible ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pnlPrimary fills the form and hosts pictureBox. pnlErrorPage and Rot sit on the form
        /// itself and are added before pnlPrimary, which puts them in front of it in the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageViewerForm));
            pnlPrimary = new Panel();
            Rot = new Almero.Quick.Controls.Rotate();
            imgErrLbl = new Label();
            pnlErrorPage = new Panel();
            imgERR = new PictureBox();
            pictureBox = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)pictureBox).BeginInit();
            pnlErrorPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)imgERR).BeginInit();
            SuspendLayout();
            // 
            // pnlPrimary
            // 
            pnlPrimary.BackgroundImageLayout = ImageLayout.Stretch;
            pnlPrimary.Location = new Point(0, 0);
            pnlPrimary.Margin = new Padding(0);
            pnlPrimary.Name = StringTable.GetString87();
            pnlPrimary.Dock = DockStyle.Fill;
            pnlPrimary.TabIndex = 0;
            pnlPrimary.TabStop = false;
            pnlPrimary.AutoScroll = true;
            pnlPrimary.Controls.Add(pictureBox);
            pnlPrimary.VisibleChanged += Changed_Visible;
            // 
            // Rot
            // 
            Rot.Animate = false;
            Rot.BackColor = Color.Transparent;
            Rot.Image = (Image)resources.GetObject(StringTable.GetString98());
            Rot.Interval = 75;
            Rot.Location = new Point(194, 24);
            Rot.Name = StringTable.GetString99();
            Rot.Size = new Size(400, 400);
            Rot.Step = 3f;
            Rot.TabIndex = 8;
            // 
            // imgErrLbl
            // 
            imgErrLbl.Anchor = AnchorStyles.None;
            imgErrLbl.Location = new Point(50, 0);
            imgErrLbl.Margin = new Padding(10, 0, 0, 0);
            imgErrLbl.MaximumSize = new Size(350, 50);
            imgErrLbl.MinimumSize = new Size(0, 50);
            imgErrLbl.Name = StringTable.GetString100();
            imgErrLbl.Size = new Size(0, 50);
            imgErrLbl.TabIndex = 1;
            imgErrLbl.Text = StringTable.GetString101();
            imgErrLbl.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlErrorPage
            // 
            pnlErrorPage.Controls.Add(imgERR);
            pnlErrorPage.Controls.Add(imgErrLbl);
            pnlErrorPage.Location = new Point(194, 199);
            pnlErrorPage.Name = StringTable.GetString102();
            pnlErrorPage.Size = new Size(400, 50);
            pnlErrorPage.TabIndex = 9;
            pnlErrorPage.Visible = false;
            // 
            // imgERR
            // 
            imgERR.Location = new Point(0, 0);
            imgERR.Name = StringTable.GetString103();
            imgERR.Size = new Size(50, 50);
            imgERR.SizeMode = PictureBoxSizeMode.CenterImage;
            imgERR.TabIndex = 2;
            imgERR.TabStop = false;
            // 
            // ImageViewerForm
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(800, 450);
            Controls.Add(pnlErrorPage);
            Controls.Add(Rot);
            Controls.Add(pnlPrimary);
            Icon = (Icon)resources.GetObject(StringTable.GetString31());
            Name = StringTable.GetString104();
            Text = StringTable.GetString104();
            FormClosing += ImageViewerForm_FormClosing;
            ((System.ComponentModel.ISupportInitialize)pictureBox).EndInit();
            pnlErrorPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)imgERR).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
