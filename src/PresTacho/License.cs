/*
 * Builds a read-only license window. The constructor lists the entry assembly's embedded resources
 * whose names start with a fixed prefix. For each name the regex matches, it adds a heading built
 * from the first two groups, followed by that resource's text. Text from a resource in the
 * executing assembly is added last. The combined text fills a RichTextBox docked across the form,
 * added after the form's layout setup has run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using App.Strings2;
/*
 * Static properties.
 */

namespace PresTacho
{
    /// <summary>
    /// Forma koja prikazuje tekst licence.
    /// </summary>
    public class License : Form
    {
        private IContainer components;

        /// <summary>
        /// Izraz za raščlanjivanje naziva ugrađenih resursa sa licencama.
        /// </summary>
        private static readonly Regex regex = new Regex(
            StringTable.GetString34());

        /// <summary>
        /// Naziv ugrađenog resursa sa tekstom licence programa.
        /// </summary>
        private static readonly string GPLLOCATION = StringTable.GetString35();

        /// <summary>
        /// Standardni konstruktor forme za Custom-control.
        /// </summary>
        public License()
        {
            InitializeComponents();

            // Only the entry assembly's resources are scanned here, while the final text at
            // GPLLOCATION comes from the executing assembly; these can be different assemblies.
            List<string> embeddedResources = Assembly.GetEntryAssembly().GetManifestResourceNames().Where(x => x.StartsWith(StringTable.GetString527())).ToList();

            StringBuilder licenseContent = new StringBuilder();

            for (int i = 0; i < embeddedResources.Count; i++)
            {
                string resource = embeddedResources[i];

                using (Stream strm = Assembly.GetEntryAssembly().GetManifestResourceStream(resource))
                using (StreamReader sr = new StreamReader(strm))
                {
                    Match m = regex.Match(resource);

                    // Resources whose names the regex does not match are skipped entirely, adding
                    // neither heading nor text, although their stream has already been opened.
                    if (!m.Success)
                    {
                        continue;
                    }

                    licenseContent.AppendLine(
                        string.Format(StringTable.GetString29(), m.Groups[1], m.Groups[2]));

                    licenseContent.AppendLine();
                    licenseContent.AppendLine(sr.ReadToEnd());

                    // The separator follows list position, not printed sections: with three names,
                    // indices 0 and 1 get one and index 2 does not, whichever of them were
                    // skipped.
                    if (i < embeddedResources.Count - 1)
                    {
                        licenseContent.AppendLine();
                        licenseContent.AppendLine(StringTable.GetString30());
                    }
                }
            }

            // Added with Append rather than AppendLine, so it follows the last section directly
            // and the text ends without a trailing newline.
            using (Stream strm = Assembly.GetExecutingAssembly().GetManifestResourceStream(GPLLOCATION))
            using (StreamReader sr = new StreamReader(strm))
            {
                licenseContent.Append(sr.ReadToEnd());
            }

            RichTextBox rtb = new RichTextBox
            {
                ReadOnly = true,
                Multiline = true,
                Dock = DockStyle.Fill,
                Text = licenseContent.ToString(),
            };

            Controls.Add(rtb);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponents()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(License));
            SuspendLayout();
            // 
            // Forma
            // 
            AutoScaleDimensions = new SizeF(8, 16);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            Icon = (Icon)resources.GetObject(StringTable.GetString31());
            Name = StringTable.GetString32();
            Text = StringTable.GetString33();
            ResumeLayout(false);
        }
    }
}
