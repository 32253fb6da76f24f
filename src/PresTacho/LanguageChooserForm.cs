/*
 * A fixed-size dialog for picking the UI language. It shows the current language's flag and
 * country text above a combo box. The caller assigns Languages, shows the dialog, and reads
 * SelectedLanguage when the result is OK; the choose button returns OK and the abort button
 * returns Abort. The constructor replaces the designer's placeholder texts with localized strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using App.Core;
using App.Strings2;

namespace PresTacho
{
    public class LanguageChooserForm : Form
    {
        private List<ImageEntry> languages;
        private System.ComponentModel.IContainer components;
        private ComboBox languageComboBox;
        private Button abortButton;
        private Button chooseButton;
        private Label descriptionLabel;
        private EllipticLabel countryLabel;
        private PictureBox flagPictureBox;

        /// <summary>
        /// The setter rebuilds the combo items and preselects the first entry. An empty list leaves
        /// nothing selected, and a null list throws in ToArray.
        /// </summary>
        internal List<ImageEntry> Languages
        {
            get { return languages; }
            set
            {
                languages = value;
                languageComboBox.Items.Clear();
                languageComboBox.Items.AddRange(languages.ToArray());
                languageComboBox.SelectedItem = languages.FirstOrDefault();
            }
        }

        /// <summary>
        /// Null when no item is selected.
        /// </summary>
        internal ImageEntry SelectedLanguage => languageComboBox.SelectedItem as ImageEntry;

        public LanguageChooserForm()
        {
            InitializeComponent();
            System.Drawing.Image flag = LanguageManager.GetCurrentLanguage().LoadImage();
            // Scales the current language's flag to the 60 by 40 picture box.
            flagPictureBox.Image = new System.Drawing.Bitmap(flag, flagPictureBox.Size);
            this.Text = AppPaths.GetExecutableName() + StringTable.GetString153() + PresTacho.LanGen.Strings.LanguageChange;
            countryLabel.Text = PresTacho.LanGen.Strings.CardCTRLCountry;
            // When the country text contains a certain table string, the left padding grows by 5
            // px, from the designer's 7 to 12.
            if (countryLabel.Text.Contains(StringTable.GetString154()))
            {
                var padding = countryLabel.Padding;
                countryLabel.Padding = new System.Windows.Forms.Padding(padding.Left + 5, padding.Top, padding.Right, padding.Bottom);
            }
            descriptionLabel.Text = PresTacho.LanGen.Strings.LangChangeDescription;
            abortButton.Text = PresTacho.LanGen.Strings.DevicePickAbortText;
            chooseButton.Text = PresTacho.LanGen.Strings.DevicePickChooseText;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code. The texts set here are placeholders that the constructor
        /// overwrites. BeginInit and SuspendLayout are paired with the EndInit and ResumeLayout
        /// calls at the end.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguageChooserForm));
            languageComboBox = new ComboBox();
            abortButton = new Button();
            chooseButton = new Button();
            descriptionLabel = new Label();
            flagPictureBox = new PictureBox();
            countryLabel = new EllipticLabel();
            ((System.ComponentModel.ISupportInitialize)(flagPictureBox)).BeginInit();
            SuspendLayout();

            languageComboBox.FormattingEnabled = true;
            languageComboBox.Location = new System.Drawing.Point(13, 60);
            languageComboBox.Name = StringTable.GetString155();
            languageComboBox.Size = new System.Drawing.Size(359, 21);
            languageComboBox.TabIndex = 1;

            abortButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
            abortButton.Location = new System.Drawing.Point(12, 89);
            abortButton.Name = StringTable.GetString85();
            abortButton.Size = new System.Drawing.Size(75, 23);
            abortButton.TabIndex = 3;
            abortButton.Text = StringTable.GetString85();
            abortButton.UseVisualStyleBackColor = true;

            chooseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            chooseButton.Location = new System.Drawing.Point(295, 89);
            chooseButton.Name = StringTable.GetString83();
            chooseButton.Size = new System.Drawing.Size(77, 23);
            chooseButton.TabIndex = 4;
            chooseButton.Text = StringTable.GetString83();
            chooseButton.UseVisualStyleBackColor = true;

            descriptionLabel.CausesValidation = false;
            descriptionLabel.Cursor = System.Windows.Forms.Cursors.Default;
            descriptionLabel.Font = new System.Drawing.Font(StringTable.GetString156(), 12.75F);
            descriptionLabel.Location = new System.Drawing.Point(169, 17);
            descriptionLabel.Name = StringTable.GetString88();
            descriptionLabel.Size = new System.Drawing.Size(163, 30);
            descriptionLabel.TabIndex = 5;
            descriptionLabel.Text = StringTable.GetString89();

            flagPictureBox.Location = new System.Drawing.Point(13, 8);
            flagPictureBox.Name = StringTable.GetString157();
            flagPictureBox.Size = new System.Drawing.Size(60, 40);
            flagPictureBox.TabIndex = 7;
            flagPictureBox.TabStop = false;

            countryLabel.BackColor = System.Drawing.Color.White;
            countryLabel.Font = new System.Drawing.Font(StringTable.GetString156(), 16.5F, System.Drawing.FontStyle.Bold);
            countryLabel.Location = new System.Drawing.Point(78, 9);
            countryLabel.Name = StringTable.GetString158();
            countryLabel.Padding = new System.Windows.Forms.Padding(7, 4, 0, 0);
            countryLabel.Size = new System.Drawing.Size(55, 35);
            countryLabel.TabIndex = 6;
            countryLabel.Text = StringTable.GetString159();

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(384, 121);
            Controls.Add(countryLabel);
            Controls.Add(flagPictureBox);
            Controls.Add(descriptionLabel);
            Controls.Add(chooseButton);
            Controls.Add(abortButton);
            Controls.Add(languageComboBox);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.GetString31())));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringTable.GetString160();
            StartPosition = FormStartPosition.CenterParent;
            this.Text = StringTable.GetString161();
            ((System.ComponentModel.ISupportInitialize)(flagPictureBox)).EndInit();
            ResumeLayout(false);
        }
    }
}
