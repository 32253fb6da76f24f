/*
 * Holds one row of the vehicle grid: two images plus string fields shown as they are, with no
 * formatting or logic of its own.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Almero.DSRC.NCore.RTM;
using NLog;
using PresTacho.Controls;
using App.Strings2;
using PresTacho.LanGen;
using PresTacho.Properties;

namespace PresTacho.Views.Main.Controls
{
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    internal sealed class VehicleViewGridEntry
    {
        /// <summary>
        /// Browsable(false) keeps Id out of automatically generated grid columns while code can
        /// still read it.
        /// </summary>
        [Browsable(false)]
        public uint Id { get; set; }
        public Image Image { get; set; }
        
        public Image Status { get; set; }
        public string DateTime { get; set; }
        public string DateTimeTacho { get; set; }
        public string Country { get; set; }
        public string VRN { get; set; }
        public string Confirm { get; set; }
    }
}
