/*
 * A fixed-layout row control that shows one RTM element, with five child controls placed at
 * hard-coded pixel positions across 541 by 28. The owner sets the name and description once. For
 * each vehicle it then calls one of three methods: SetValue, SetInactiveValue or RestoreDefault.
 * SetValue formats the element's value and picks the background colour from the element's
 * manipulation flag and the filter level passed in. Mouse events on the name label and the
 * ordering menu commands are only forwarded as events. Choosing a level in the filter menu updates
 * the icon and then raises OnFilterLevelChange. A single ToolTip instance serves the description,
 * value, filter and helper images.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almero.DSRC.NCore.RTM;
using Almero.DSRC.NCore.RTM.Elements;
using App.Core;
using PresTacho.Controls;
using PresTacho.Properties;

namespace PresTacho.Views.Main.Controls
{
    using Strings = PresTacho.LanGen.Strings;

    /// <summary>
    /// Marks an RTM value that concerns the last 10 days or that is checked against a limit.
    /// </summary>
    public enum HelperIcon
    {
        None,
        IsLast10Days,
        IsLimited
    }

    /// <summary>
    /// One row of <see cref="RtmListView"/>: name, description, value (coloured by its filter level when the
    /// check found a manipulation), filter level chooser and helper icon.
    /// </summary>
    public class RtmViewControl : UserControl
    {
        public enum ContextMenuAction
        {
            /// <summary>
            /// These actions are raised through OnContextMenuStripActionNeeded by the menu on the
            /// name and description labels; this control reorders nothing itself.
            /// </summary>
            OrderAscending,
            OrderDescending
        }

        public class ContextMenuEventArgs : EventArgs
        {
            public ContextMenuAction Action { get; private set; }

            public ContextMenuEventArgs(ContextMenuAction action)
            {
                Action = action;
            }
        }

        private readonly Label nameLabel;
        private readonly Label descriptionLabel;
        private readonly Label valueLabel;
        private readonly PictureBox filterImage;
        private readonly PictureBox helperImage;
        private readonly ToolTip toolTip = new ToolTip();
        /// <summary>
        /// The constructor sets this again through the property so that the icon and tooltip match
        /// the initial level.
        /// </summary>
        private FilterLevels filterLevel = FilterLevels.SKIPPED;
        private HelperIcon helperIcon = HelperIcon.None;
        private object value;
        private string valueTooltip;

        public event MouseEventHandler OnNameLabelMouseDown;

        public event MouseEventHandler OnNameLabelMouseUp;

        public event MouseEventHandler OnNameLabelMouseMove;

        public event EventHandler<ContextMenuEventArgs> OnContextMenuStripActionNeeded;

        /// <summary>
        /// This fires only when the user picks an item in the filter menu, after FilterLevel has
        /// been set; setting FilterLevel from code does not raise it.
        /// </summary>
        public event Action<FilterLevels> OnFilterLevelChange;

        /// <summary>
        /// ColorOK is used when no manipulation occurred, or when a manipulation occurred at a
        /// level other than ALERT or WARNING. Note that SetValue uses ColorSTOP for level ALERT and
        /// ColorALERT for level WARNING.
        /// </summary>
        public Color ColorOK { get; set; } = Color.PaleGreen;

        public Color ColorALERT { get; set; } = Color.Gold;

        public Color ColorSTOP { get; set; } = Color.Salmon;

        public RtmViewControl()
        {
            // The controls sit side by side: name 0–55, description 55–335, value 335–485, filter
            // 489–513 and helper 517–541. This matches the total width of 541, so widening one
            // control means shifting the ones after it.
            nameLabel = new Label() { AutoSize = false, Location = new Point(0, 0), Size = new Size(55, 28), TextAlign = ContentAlignment.MiddleLeft, Cursor = Cursors.SizeNS };
            descriptionLabel = new Label() { AutoSize = false, AutoEllipsis = true, Location = new Point(55, 0), Size = new Size(280, 28), TextAlign = ContentAlignment.MiddleLeft };
            valueLabel = new Label() { AutoSize = false, AutoEllipsis = true, Location = new Point(335, 2), Size = new Size(150, 24), TextAlign = ContentAlignment.MiddleCenter };
            filterImage = new PictureBox() { Location = new Point(489, 2), Size = new Size(24, 24), SizeMode = PictureBoxSizeMode.Zoom, Cursor = Cursors.Hand };
            helperImage = new PictureBox() { Location = new Point(517, 2), Size = new Size(24, 24), SizeMode = PictureBoxSizeMode.Zoom };
            // The label, not this control, is passed on as the sender.
            nameLabel.MouseDown += (s, e) => OnNameLabelMouseDown?.Invoke(s, e);
            nameLabel.MouseUp += (s, e) => OnNameLabelMouseUp?.Invoke(s, e);
            nameLabel.MouseMove += (s, e) => OnNameLabelMouseMove?.Invoke(s, e);
            // One menu instance is shared by the name and description labels.
            ContextMenuStrip orderMenu = new ContextMenuStrip();
            orderMenu.Items.Add(Strings.MenuItemOrderAscending, null, (s, e) => OnContextMenuStripActionNeeded?.Invoke(this, new ContextMenuEventArgs(ContextMenuAction.OrderAscending)));
            orderMenu.Items.Add(Strings.MenuItemOrderDescending, null, (s, e) => OnContextMenuStripActionNeeded?.Invoke(this, new ContextMenuEventArgs(ContextMenuAction.OrderDescending)));
            nameLabel.ContextMenuStrip = orderMenu;
            descriptionLabel.ContextMenuStrip = orderMenu;
            ContextMenuStrip filterMenu = new ContextMenuStrip();
            // The menu gets one item for each FilterLevels value, with its label and icon taken
            // from FilterLevelLookup.
            foreach (FilterLevels level in Enum.GetValues(typeof(FilterLevels)))
            {
                FilterLevels chosen = level;
                FilterLevelInfo info = FilterLevelLookup.Get(level);
                filterMenu.Items.Add(info.LabelText, info.Icon, (s, e) =>
                {
                    FilterLevel = chosen;
                    OnFilterLevelChange?.Invoke(chosen);
                });
            }
            filterImage.ContextMenuStrip = filterMenu;
            // A left click opens the same menu at the click point; a right click opens it through
            // ContextMenuStrip.
            filterImage.MouseClick += (s, e) => filterMenu.Show(filterImage, e.Location);
            Controls.Add(nameLabel);
            Controls.Add(descriptionLabel);
            Controls.Add(valueLabel);
            Controls.Add(filterImage);
            Controls.Add(helperImage);
            Size = new Size(541, 28);
            FilterLevel = FilterLevels.SKIPPED;
        }

        public FilterLevels FilterLevel
        {
            get { return filterLevel; }
            set
            {
                filterLevel = value;
                FilterLevelInfo info = FilterLevelLookup.Get(value);
                filterImage.Image = info.Icon;
                toolTip.SetToolTip(filterImage, info.LabelText);
            }
        }

        public HelperIcon HelperIcon
        {
            get { return helperIcon; }
            set
            {
                helperIcon = value;
                // The default branch covers None and any other value, and it clears the image.
                switch (value)
                {
                    case HelperIcon.IsLast10Days:
                        helperImage.Image = Resources.question;
                        break;
                    case HelperIcon.IsLimited:
                        helperImage.Image = Resources.TALVELIA_poziom;
                        break;
                    default:
                        helperImage.Image = null;
                        break;
                }
            }
        }

        public bool IsLast10Days
        {
            get { return helperIcon == HelperIcon.IsLast10Days; }
        }

        public bool IsLimited
        {
            get { return helperIcon == HelperIcon.IsLimited; }
        }

        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                // The raw object is kept for the getter, while the label shows its ToString text;
                // null shows as empty text.
                valueLabel.Text = value == null ? string.Empty : value.ToString();
            }
        }

        public string ValueTooltip
        {
            get { return valueTooltip; }
            set
            {
                valueTooltip = value;
                toolTip.SetToolTip(valueLabel, value);
            }
        }

        public void SetHelperIcon(HelperIcon icon, string tooltip)
        {
            HelperIcon = icon;
            // The tooltip is set even for None, when the image is cleared.
            toolTip.SetToolTip(helperImage, tooltip);
        }

        public void SetName(string name)
        {
            nameLabel.Text = name;
        }

        public void SetDescription(string description)
        {
            descriptionLabel.Text = description;
            toolTip.SetToolTip(descriptionLabel, description);
        }

        /// <summary>
        /// Empties the value (no vehicle shown).
        /// </summary>
        public void RestoreDefault()
        {
            // This resets the background and re-enables the label, undoing both SetValue and
            // SetInactiveValue.
            Value = null;
            ValueTooltip = null;
            valueLabel.BackColor = Color.Transparent;
            valueLabel.Enabled = true;
        }

        /// <summary>
        /// Marks a value the vehicle's data does not hold (a basic frame has 19 values).
        /// </summary>
        public void SetInactiveValue()
        {
            Value = Strings.NotAvailableLabel;
            ValueTooltip = null;
            valueLabel.BackColor = Color.Transparent;
            // A disabled label draws its text greyed out, which sets this row apart from real
            // values.
            valueLabel.Enabled = false;
        }

        public void SetValue(IElement element, FilterLevels level)
        {
            // Value receives the formatted string, so the Value getter afterwards returns text,
            // not the element.
            Value = FormatValue(element);
            ValueTooltip = null;
            valueLabel.Enabled = true;
            // For example, a manipulation with level WARNING gives ColorALERT (Gold by default),
            // while no manipulation gives ColorOK whatever the level.
            if (!element.ManipulationOccured)
            {
                valueLabel.BackColor = ColorOK;
            }
            else if (level == FilterLevels.ALERT)
            {
                valueLabel.BackColor = ColorSTOP;
            }
            else if (level == FilterLevels.WARNING)
            {
                valueLabel.BackColor = ColorALERT;
            }
            else
            {
                valueLabel.BackColor = ColorOK;
            }
        }

        private static string FormatValue(IElement element)
        {
            if (element.Value is bool flag)
            {
                return flag ? Strings.ValueTrue : Strings.ValueFalse;
            }
            // The value is taken as minutes; for example, 135 becomes a TimeSpan of 2:15 before it
            // is passed to ToHoursMinutesString.
            if (element is DrivingTime drivingTime)
            {
                if (drivingTime.IsValid)
                {
                    return CommonExtensions.ToHoursMinutesString(TimeSpan.FromMinutes((int)drivingTime.Value), true);
                }
                // An invalid time that is still available shows the invalid label; a time that is
                // not available shows the not-available label.
                return drivingTime.IsAvailable ? Strings.InvalidValueLabel : Strings.NotAvailableLabel;
            }
            // Any element that is neither a boolean nor a DrivingTime uses its own ToString.
            return element.ToString();
        }
    }
}
