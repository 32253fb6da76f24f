/*
 * Shows 25 tachograph monitor rows (RtmViewControl) stacked top-down in a non-wrapping flow panel
 * and fills them from a TachoReading. The rows can be reordered by dragging their name labels or
 * through a context menu. The controls array holds the rows in the order of the number at the end
 * of their names, so array position i is RTM element id i+1 and enum value i of
 * RemoteTachoMonitor. The on-screen order is kept separately as each row's child index in the
 * panel. SortingOrder, filter levels, limit tooltips and colours are all applied through that
 * array. The constructor must run InitializeComponent before it builds the array and subscribes to
 * the row events.
 */
using App.Core;
using App.Strings2;
using Almero.DSRC.NCore.RTM;
using Almero.DSRC.NCore.RTM.Elements;
using PresTacho.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace PresTacho.Views.Main.Controls
{
    public class RtmListView : UserControl
    {
        /// <summary>
        /// Number of RTM rows. It sizes the default filter list and ends the loop that marks
        /// trailing rows inactive in ShowReading.
        /// </summary>
        private const int ElementCount = 25;
        /// <summary>
        /// Localized strings are looked up here by keys that come from StringTable.
        /// </summary>
        private static readonly ResourceManager stringResources = PresTacho.LanGen.Strings.ResourceManager;

        #region Events
        /// <summary>
        /// Invoked when layout is changed (switching order of names)
        /// </summary>
        public event Action<HashSet<int>> OnLayoutChange;
        #endregion      // Events

        #region Properties (public)
        /// <summary>
        /// Gets/sets the RTM order of field names.
        /// </summary>
        public HashSet<int> SortingOrder
        {
            get
            {
                // Returns one panel position per row, taken in array order. The count equals
                // controls.Length only while all positions are distinct, which the panel
                // guarantees.
                return new HashSet<int>(from ctrl in controls select GetControlIndex(ctrl));
            }
            set
            {
                // A null set, or one whose size differs from the row count, is ignored silently. A
                // HashSet cannot hold duplicate positions, so a set of the right size names each
                // position once.
                if (value == null || value.Count != controls.Length)
                    return;

                ApplySortingOrder(value);
            }
        }

        private IDictionary<RemoteTachoMonitor, int> limits;
        public IDictionary<RemoteTachoMonitor, int> Limits
        {
            get { return limits; }
            set
            {
                limits = value;
                // Pairs each row with its array index cast to RemoteTachoMonitor and visits only
                // the rows flagged IsLimited.
                foreach ((RemoteTachoMonitor MonitorEntry, RtmViewControl Control) in from cntrl in controls.Zip(Enumerable.Range(0, controls.Length), (c, id) => ((RemoteTachoMonitor)id, c)) where cntrl.Item2.IsLimited select cntrl)
                {
                    // When the whole dictionary is null, limit becomes null and the row's icon
                    // gets a null tooltip.
                    int? limit = limits?[MonitorEntry];
                    string ttText = null;
                    if (limit != null)
                    {
                        // Speed limits are shown as plain km/h, for example 90 becomes "90 km/h".
                        // Monitors from LAST_GNSS_AUTH_TIMESTAMP to FORTNIGHTLY_DRIVING_TIME take
                        // minutes formatted as hours and minutes unless the value is -1. Any other
                        // case leaves ttText null before the prefix is added.
                        if (MonitorEntry == RemoteTachoMonitor.CURRENT_SPEED)
                            ttText = limit.ToString() + " km/h";
                        else if (MonitorEntry >= RemoteTachoMonitor.LAST_GNSS_AUTH_TIMESTAMP && MonitorEntry <= RemoteTachoMonitor.FORTNIGHTLY_DRIVING_TIME && limit != -1)
                            ttText = CommonExtensions.ToHoursMinutesString(TimeSpan.FromMinutes(limit.Value), true);
                        // Prefixes a localized label. If no branch above set ttText, the result is
                        // the label followed by ": " and nothing.
                        ttText = stringResources.GetString(StringTable.GetString239()) + ": " + ttText;
                    }
                    Control.SetHelperIcon(HelperIcon.IsLimited, ttText);
                }
            }
        }
        #endregion      // Properties (public)

        #region Private fields
        /// <summary>
        /// Holds the row being dragged and its current child index in the panel. The index is
        /// updated after each one-step move.
        /// </summary>
        private class DragSession
        {
            private int dragIndex;
            public readonly Control DragControl;
            public int GetDragIndex() { return dragIndex; }
            public void SetDragIndex(int index) { dragIndex = index; }
            public DragSession(Control sender) { DragControl = sender; }
        }
        /// <summary>
        /// A non-null session means a drag is in progress. It is created on mouse down and cleared
        /// on mouse up.
        /// </summary>
        private DragSession dragSession = null;
        private bool IsDragging { get { return dragSession != null; } }
        #endregion      // Private fields

        #region Filter levels
        public event Action<FilterLevels, int> OnFilterLevelChange;
        /// <summary>
        /// Starts with every row SKIPPED, one entry per row.
        /// </summary>
        private List<FilterLevels> filterLevels = Enumerable.Repeat(FilterLevels.SKIPPED, ElementCount).ToList();
        public List<FilterLevels> FilterLevelsList
        {
            get { return filterLevels; }
            set
            {
                // The incoming list is copied. A null value keeps the current list but still
                // reapplies it to the rows.
                if (value != null)
                    filterLevels = new List<FilterLevels>(value);
                ApplyFilterLevels(filterLevels);
            }
        }
        private void ApplyFilterLevels(List<FilterLevels> filters)
        {
            int filtersCount = filters.Count();
            // Copies levels by array position up to the shorter length. A list at most as long as
            // the rows leaves the remaining rows SKIPPED; for example, 20 levels give rows 20 to
            // 24 SKIPPED. Extra levels beyond the row count are ignored.
            int min = Math.Min(filtersCount, controls.Length);
            int i = 0;
            for (; i < min; i++)
                controls[i].FilterLevel = filters[i];
            if (min == filtersCount)    // more controls but same filters
            {
                for (; i < controls.Length; i++)
                    controls[i].FilterLevel = FilterLevels.SKIPPED;
            }
        }
        #endregion  // Filter levels

        #region Event handling (Mouse events)
        /// <summary>
        /// Get the control where the mouse left-button is pressed
        /// and set up dragging
        /// </summary>
        private void RtmListView_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag.
            if (e.Button != MouseButtons.Left)
                return;
            Control control = (Control)sender;
            // The event can come from an element nested inside a row, so the loop climbs parents
            // until it reaches the row that is a direct child of the panel.
            while (control.Parent != flowLayoutPanelNames)
                control = control.Parent;
            DragSession session = new DragSession(control);
            session.SetDragIndex(flowLayoutPanelNames.Controls.GetChildIndex(control));
            dragSession = session;
            ((RtmViewControl)dragSession.DragControl).BorderStyle = BorderStyle.Fixed3D;
        }

        /// <summary>
        /// Cancel dragging on mouse relase
        /// </summary>
        private void RtmListView_MouseUp(object sender, MouseEventArgs e)
        {
            // Ending a drag restores the border and reports the new order.
            if (IsDragging)
            {
                ((RtmViewControl)dragSession.DragControl).BorderStyle = BorderStyle.None;
                dragSession = null;
                OnLayoutChange?.Invoke(SortingOrder);
            }
        }

        /// <summary>
        /// Rearrange controls on mouse move if currently dragging,
        /// mouse is "over" the panel and the coresponding change in 
        /// field order is valid
        /// </summary>
        private void RtmListView_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsDragging)
            {
                // Adds the row's top to the mouse Y, which is relative to the sender, to get an
                // approximate vertical position in panel terms. Positions above or below the panel
                // are ignored.
                int mouseTopPos = dragSession.DragControl.Top + e.Location.Y;
                if ((mouseTopPos < flowLayoutPanelNames.Top) || (mouseTopPos > flowLayoutPanelNames.Bottom))
                    return;

                Control predecessor = (dragSession.GetDragIndex() > 0) ? flowLayoutPanelNames.Controls[dragSession.GetDragIndex() - 1] : null;
                Control successor = (dragSession.GetDragIndex() < flowLayoutPanelNames.Controls.Count - 1) ? flowLayoutPanelNames.Controls[dragSession.GetDragIndex() + 1] : null;

                // Moves at most one slot per event. The row moves up when the pointer is above the
                // predecessor's bottom, or down when it is below the successor's top. For example,
                // for the row at index 3 (top 84, height 28), a pointer position of 74 is above
                // row 2's bottom of 84, so the row moves to index 2.
                int newControlIndex = dragSession.GetDragIndex();
                if (predecessor != null && mouseTopPos < predecessor.Bottom)
                    newControlIndex = dragSession.GetDragIndex() - 1;
                else if (successor != null && mouseTopPos > successor.Top)
                    newControlIndex = dragSession.GetDragIndex() + 1;

                if (newControlIndex != dragSession.GetDragIndex())
                {
                    flowLayoutPanelNames.Controls.SetChildIndex(dragSession.DragControl, newControlIndex);
                    dragSession.SetDragIndex(newControlIndex);
                }
            }
        }
        #endregion  // Event handling (Mouse events)

        #region Sorting
        /// <summary>
        /// Child index equals vertical position because the panel flows top-down without wrapping.
        /// </summary>
        private int GetControlIndex(RtmViewControl control) => flowLayoutPanelNames.Controls.GetChildIndex(control);

        private void ApplySortingOrder(IEnumerable<int> indeces)
        {
            SuspendLayout();
            // move controls to correct positions
            foreach ((int Index, int GoalIndex) move in Enumerable.Range(0, controls.Length).Zip(indeces, (i, e) => (i, e)).OrderBy(p => p.Item2))
            {
                int currIndex = move.Index;
                int goalPos = move.GoalIndex;
                flowLayoutPanelNames.Controls.SetChildIndex(controls[currIndex], goalPos);
            }
            ResumeLayout();
            // Raised even when the order came from the SortingOrder setter.
            OnLayoutChange?.Invoke(new HashSet<int>(indeces));
        }

        /// <summary>
        /// Sorts Controls of rtm elements descending/ascending order 
        /// by pressing context menu item
        /// </summary>
        private void RtmListView_OnContextMenuStripActionNeeded(object sender, RtmViewControl.ContextMenuEventArgs e)
        {
            // Ascending places row i at position i, and descending places it at position n-1-i.
            if (e.Action == RtmViewControl.ContextMenuAction.OrderAscending)
                ApplySortingOrder(Enumerable.Range(0, controls.Length));
            else if (e.Action == RtmViewControl.ContextMenuAction.OrderDescending)
                ApplySortingOrder(Enumerable.Range(0, controls.Length).Reverse());
        }
        #endregion  // Sorting

        #region Properties (mandatory)
        public Color ColorOK
        {
            get { return colorOK; }
            set
            {
                colorOK = value;
                // The null checks let the colour be set before the constructor has built the
                // controls array.
                if (controls != null)
                {
                    for (int i = 0; i < controls.Length; i++)
                        if (controls[i] != null)
                            controls[i].ColorOK = value;
                }
            }
        }

        public Color ColorALERT
        {
            get { return colorALERT; }
            set
            {
                colorALERT = value;
                if (controls != null)
                {
                    for (int i = 0; i < controls.Length; i++)
                        if (controls[i] != null)
                            controls[i].ColorALERT = value;
                }
            }
        }

        public Color ColorSTOP
        {
            get { return colorSTOP; }
            set
            {
                colorSTOP = value;
                if (controls != null)
                {
                    for (int i = 0; i < controls.Length; i++)
                        if (controls[i] != null)
                            controls[i].ColorSTOP = value;
                }
            }
        }
        #endregion  // Properties (mandatory)

        #region Public Methods (mandatory)
        protected internal Color colorOK;
        protected internal Color colorALERT;
        protected internal Color colorSTOP;
        /// <summary>
        /// Rows in name-number order. Array position is the element id minus one and is independent
        /// of on-screen position.
        /// </summary>
        protected internal RtmViewControl[] controls;
        private TachoReading elementSet;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal TachoReading ElementSet
        {
            get { return elementSet; }
            set
            {
                elementSet = value;
                ShowReading(elementSet);
            }
        }
        private void ShowReading(TachoReading reading)
        {
            int elementIndex = 0;

            SuspendLayout();
            // A null reading resets the rows; a reading without RTM data shows empty elements, all
            // SKIPPED.
            if (reading == null)
            {
                foreach (var control in controls)
                    control.RestoreDefault();
            }
            else if (!reading.HasRtmData)   // no data available -> fill explicitly with empty elements
            {
                foreach (var control in controls)
                    control.SetValue(EmptyElement.Instance, FilterLevels.SKIPPED);
            }
            else
            {
                foreach (IElement element in reading.RtmData.Entries)
                {
                    // Element ids are 1-based. Each entry updates its row and takes its filter
                    // level from the reading at the same index.
                    elementIndex = element.Id - 1;
                    RtmViewControl control = controls[elementIndex];
                    control.SetValue(element, reading.FilterLevels[elementIndex]);
                    if (element is IVehicleRegistrationPlate licencePlateElement)
                    {
                        // Licence plate rows show the code page as a tooltip, or a localized
                        // fallback text when the code page is not valid.
                        var codePage = licencePlateElement.CodePage.IsValid ? 
                                                licencePlateElement.CodePage.ToString() : stringResources.GetString(StringTable.GetString243());
                        control.ValueTooltip = codePage;
                    }
                    else if (elementIndex == (int)RemoteTachoMonitor.SENSOR_FAULT && int.TryParse(element.Value.ToString(), out int faultCode))
                    {
                        // For the sensor fault row, a value that parses as an integer selects a
                        // localized text by a resource key formatted with that code.
                        control.ValueTooltip = stringResources.GetString(string.Format(StringTable.GetString244(), faultCode));
                    }
                }

                // Rows after the last element processed are marked inactive. This assumes entries
                // arrive in ascending id order; for example, ids 1 to 20 leave rows 20 to 24
                // inactive. Rows skipped between entries keep their previous values.
                for (elementIndex++; elementIndex < ElementCount; elementIndex++)
                    controls[elementIndex].SetInactiveValue();
            }
            ResumeLayout();
        }
        #endregion  // Public Methods (mandatory)

        #region Constructor & Setup
        public RtmListView()
        {
            InitializeComponent();
            const ControlStyles style =
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer;
            // Double-buffered user painting reduces flicker while rows are reordered.
            SetStyle(style, true);

            // Sorts rows by the integer that follows a fixed-length name prefix. Array order
            // therefore follows the designer names, not the panel order.
            var elements = from ctrl in flowLayoutPanelNames.Controls.OfType<RtmViewControl>() orderby int.Parse(ctrl.Name.Substring(StringTable.GetString540().Length)) select ctrl;
            controls = elements.ToArray();
            for (int i = 0; i < controls.Length; i++)
            {
                // The for loop shares one variable i across iterations, so the lambda captures
                // this per-iteration copy; without it, every row would report index 25.
                var index = i;
                if (controls[i].IsLast10Days)
                    controls[i].SetHelperIcon(HelperIcon.IsLast10Days, stringResources.GetString(StringTable.GetString241()));
                //--- event registration ---
                //--> dragging field names up/down <--
                controls[i].OnNameLabelMouseDown += RtmListView_MouseDown;
                controls[i].OnNameLabelMouseUp += RtmListView_MouseUp;
                controls[i].OnNameLabelMouseMove += RtmListView_MouseMove;
                //--> switching sorting order via context menu <--
                controls[i].OnContextMenuStripActionNeeded += RtmListView_OnContextMenuStripActionNeeded;
                //--> filter levels <--
                controls[i].OnFilterLevelChange += (l) => OnFilterLevelChange.Invoke(l, index);

                // The description key and the displayed name both use the 1-based row number.
                controls[i].SetDescription(stringResources.GetString(string.Format(StringTable.GetString124(), i + 1)));
                controls[i].SetName(StringTable.GetString242() + (i + 1).ToString());
            }
        }
        #endregion

        #region Component Designer generated code
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds 25 rows, each 28 px tall, at y = 28 × k. Rows 18 and 20 to 25 are flagged
        /// IsLimited, which the Limits setter relies on. The panel is 532 px tall while the rows
        /// reach 700 px, so AutoScroll provides scrolling.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanelNames = new System.Windows.Forms.FlowLayoutPanel();
            this.rtmViewControl1 = new RtmViewControl();
            this.rtmViewControl2 = new RtmViewControl();
            this.rtmViewControl3 = new RtmViewControl();
            this.rtmViewControl4 = new RtmViewControl();
            this.rtmViewControl5 = new RtmViewControl();
            this.rtmViewControl6 = new RtmViewControl();
            this.rtmViewControl7 = new RtmViewControl();
            this.rtmViewControl8 = new RtmViewControl();
            this.rtmViewControl9 = new RtmViewControl();
            this.rtmViewControl10 = new RtmViewControl();
            this.rtmViewControl11 = new RtmViewControl();
            this.rtmViewControl12 = new RtmViewControl();
            this.rtmViewControl13 = new RtmViewControl();
            this.rtmViewControl14 = new RtmViewControl();
            this.rtmViewControl15 = new RtmViewControl();
            this.rtmViewControl16 = new RtmViewControl();
            this.rtmViewControl17 = new RtmViewControl();
            this.rtmViewControl18 = new RtmViewControl();
            this.rtmViewControl19 = new RtmViewControl();
            this.rtmViewControl20 = new RtmViewControl();
            this.rtmViewControl21 = new RtmViewControl();
            this.rtmViewControl22 = new RtmViewControl();
            this.rtmViewControl23 = new RtmViewControl();
            this.rtmViewControl24 = new RtmViewControl();
            this.rtmViewControl25 = new RtmViewControl();
            this.flowLayoutPanelNames.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanelNames
            // 
            this.flowLayoutPanelNames.AutoScroll = true;
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl1);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl2);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl3);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl4);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl5);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl6);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl7);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl8);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl9);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl10);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl11);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl12);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl13);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl14);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl15);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl16);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl17);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl18);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl19);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl20);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl21);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl22);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl23);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl24);
            this.flowLayoutPanelNames.Controls.Add(this.rtmViewControl25);
            this.flowLayoutPanelNames.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelNames.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelNames.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelNames.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelNames.Name = StringTable.GetString165();
            this.flowLayoutPanelNames.Size = new System.Drawing.Size(580, 532);
            this.flowLayoutPanelNames.TabIndex = 0;
            this.flowLayoutPanelNames.WrapContents = false;
            // 
            // rtmViewControl1
            // 
            this.rtmViewControl1.AutoSize = true;
            this.rtmViewControl1.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl1.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl1.HelperIcon = HelperIcon.None;
            this.rtmViewControl1.Location = new System.Drawing.Point(0, 0);
            this.rtmViewControl1.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl1.Name = StringTable.GetString245();
            this.rtmViewControl1.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl1.TabIndex = 41;
            this.rtmViewControl1.Value = null;
            this.rtmViewControl1.ValueTooltip = null;
            // 
            // rtmViewControl2
            // 
            this.rtmViewControl2.AutoSize = true;
            this.rtmViewControl2.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl2.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl2.HelperIcon = HelperIcon.IsLast10Days;
            this.rtmViewControl2.Location = new System.Drawing.Point(0, 28);
            this.rtmViewControl2.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl2.Name = StringTable.GetString246();
            this.rtmViewControl2.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl2.TabIndex = 43;
            this.rtmViewControl2.Value = null;
            this.rtmViewControl2.ValueTooltip = null;
            // 
            // rtmViewControl3
            // 
            this.rtmViewControl3.AutoSize = true;
            this.rtmViewControl3.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl3.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl3.HelperIcon = HelperIcon.IsLast10Days;
            this.rtmViewControl3.Location = new System.Drawing.Point(0, 56);
            this.rtmViewControl3.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl3.Name = StringTable.GetString247();
            this.rtmViewControl3.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl3.TabIndex = 57;
            this.rtmViewControl3.Value = null;
            this.rtmViewControl3.ValueTooltip = null;
            // 
            // rtmViewControl4
            // 
            this.rtmViewControl4.AutoSize = true;
            this.rtmViewControl4.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl4.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl4.HelperIcon = HelperIcon.None;
            this.rtmViewControl4.Location = new System.Drawing.Point(0, 84);
            this.rtmViewControl4.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl4.Name = StringTable.GetString248();
            this.rtmViewControl4.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl4.TabIndex = 59;
            this.rtmViewControl4.Value = null;
            this.rtmViewControl4.ValueTooltip = null;
            // 
            // rtmViewControl5
            // 
            this.rtmViewControl5.AutoSize = true;
            this.rtmViewControl5.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl5.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl5.HelperIcon = HelperIcon.IsLast10Days;
            this.rtmViewControl5.Location = new System.Drawing.Point(0, 112);
            this.rtmViewControl5.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl5.Name = StringTable.GetString249();
            this.rtmViewControl5.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl5.TabIndex = 60;
            this.rtmViewControl5.Value = null;
            this.rtmViewControl5.ValueTooltip = null;
            // 
            // rtmViewControl6
            // 
            this.rtmViewControl6.AutoSize = true;
            this.rtmViewControl6.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl6.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl6.HelperIcon = HelperIcon.IsLast10Days;
            this.rtmViewControl6.Location = new System.Drawing.Point(0, 140);
            this.rtmViewControl6.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl6.Name = StringTable.GetString250();
            this.rtmViewControl6.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl6.TabIndex = 61;
            this.rtmViewControl6.Value = null;
            this.rtmViewControl6.ValueTooltip = null;
            // 
            // rtmViewControl7
            // 
            this.rtmViewControl7.AutoSize = true;
            this.rtmViewControl7.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl7.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl7.HelperIcon = HelperIcon.IsLast10Days;
            this.rtmViewControl7.Location = new System.Drawing.Point(0, 168);
            this.rtmViewControl7.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl7.Name = StringTable.GetString251();
            this.rtmViewControl7.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl7.TabIndex = 62;
            this.rtmViewControl7.Value = null;
            this.rtmViewControl7.ValueTooltip = null;
            // 
            // rtmViewControl8
            // 
            this.rtmViewControl8.AutoSize = true;
            this.rtmViewControl8.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl8.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl8.HelperIcon = HelperIcon.None;
            this.rtmViewControl8.Location = new System.Drawing.Point(0, 196);
            this.rtmViewControl8.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl8.Name = StringTable.GetString252();
            this.rtmViewControl8.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl8.TabIndex = 63;
            this.rtmViewControl8.Value = null;
            this.rtmViewControl8.ValueTooltip = null;
            // 
            // rtmViewControl9
            // 
            this.rtmViewControl9.AutoSize = true;
            this.rtmViewControl9.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl9.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl9.HelperIcon = HelperIcon.None;
            this.rtmViewControl9.Location = new System.Drawing.Point(0, 224);
            this.rtmViewControl9.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl9.Name = StringTable.GetString253();
            this.rtmViewControl9.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl9.TabIndex = 64;
            this.rtmViewControl9.Value = null;
            this.rtmViewControl9.ValueTooltip = null;
            // 
            // rtmViewControl10
            // 
            this.rtmViewControl10.AutoSize = true;
            this.rtmViewControl10.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl10.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl10.HelperIcon = HelperIcon.None;
            this.rtmViewControl10.Location = new System.Drawing.Point(0, 252);
            this.rtmViewControl10.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl10.Name = StringTable.GetString254();
            this.rtmViewControl10.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl10.TabIndex = 65;
            this.rtmViewControl10.Value = null;
            this.rtmViewControl10.ValueTooltip = null;
            // 
            // rtmViewControl11
            // 
            this.rtmViewControl11.AutoSize = true;
            this.rtmViewControl11.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl11.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl11.HelperIcon = HelperIcon.IsLast10Days;
            this.rtmViewControl11.Location = new System.Drawing.Point(0, 280);
            this.rtmViewControl11.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl11.Name = StringTable.GetString255();
            this.rtmViewControl11.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl11.TabIndex = 66;
            this.rtmViewControl11.Value = null;
            this.rtmViewControl11.ValueTooltip = null;
            // 
            // rtmViewControl12
            // 
            this.rtmViewControl12.AutoSize = true;
            this.rtmViewControl12.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl12.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl12.HelperIcon = HelperIcon.IsLast10Days;
            this.rtmViewControl12.Location = new System.Drawing.Point(0, 308);
            this.rtmViewControl12.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl12.Name = StringTable.GetString256();
            this.rtmViewControl12.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl12.TabIndex = 67;
            this.rtmViewControl12.Value = null;
            this.rtmViewControl12.ValueTooltip = null;
            // 
            // rtmViewControl13
            // 
            this.rtmViewControl13.AutoSize = true;
            this.rtmViewControl13.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl13.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl13.HelperIcon = HelperIcon.None;
            this.rtmViewControl13.Location = new System.Drawing.Point(0, 336);
            this.rtmViewControl13.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl13.Name = StringTable.GetString257();
            this.rtmViewControl13.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl13.TabIndex = 68;
            this.rtmViewControl13.Value = null;
            this.rtmViewControl13.ValueTooltip = null;
            // 
            // rtmViewControl14
            // 
            this.rtmViewControl14.AutoSize = true;
            this.rtmViewControl14.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl14.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl14.HelperIcon = HelperIcon.None;
            this.rtmViewControl14.Location = new System.Drawing.Point(0, 364);
            this.rtmViewControl14.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl14.Name = StringTable.GetString258();
            this.rtmViewControl14.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl14.TabIndex = 69;
            this.rtmViewControl14.Value = null;
            this.rtmViewControl14.ValueTooltip = null;
            // 
            // rtmViewControl15
            // 
            this.rtmViewControl15.AutoSize = true;
            this.rtmViewControl15.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl15.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl15.HelperIcon = HelperIcon.None;
            this.rtmViewControl15.Location = new System.Drawing.Point(0, 392);
            this.rtmViewControl15.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl15.Name = StringTable.GetString259();
            this.rtmViewControl15.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl15.TabIndex = 70;
            this.rtmViewControl15.Value = null;
            this.rtmViewControl15.ValueTooltip = null;
            // 
            // rtmViewControl16
            // 
            this.rtmViewControl16.AutoSize = true;
            this.rtmViewControl16.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl16.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl16.HelperIcon = HelperIcon.None;
            this.rtmViewControl16.Location = new System.Drawing.Point(0, 420);
            this.rtmViewControl16.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl16.Name = StringTable.GetString260();
            this.rtmViewControl16.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl16.TabIndex = 71;
            this.rtmViewControl16.Value = null;
            this.rtmViewControl16.ValueTooltip = null;
            // 
            // rtmViewControl17
            // 
            this.rtmViewControl17.AutoSize = true;
            this.rtmViewControl17.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl17.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl17.HelperIcon = HelperIcon.None;
            this.rtmViewControl17.Location = new System.Drawing.Point(0, 448);
            this.rtmViewControl17.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl17.Name = StringTable.GetString261();
            this.rtmViewControl17.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl17.TabIndex = 72;
            this.rtmViewControl17.Value = null;
            this.rtmViewControl17.ValueTooltip = null;
            // 
            // rtmViewControl18
            // 
            this.rtmViewControl18.AutoSize = true;
            this.rtmViewControl18.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl18.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl18.HelperIcon = HelperIcon.IsLimited;
            this.rtmViewControl18.Location = new System.Drawing.Point(0, 476);
            this.rtmViewControl18.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl18.Name = StringTable.GetString262();
            this.rtmViewControl18.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl18.TabIndex = 81;
            this.rtmViewControl18.Value = null;
            this.rtmViewControl18.ValueTooltip = null;
            // 
            // rtmViewControl19
            // 
            this.rtmViewControl19.AutoSize = true;
            this.rtmViewControl19.BackColor = System.Drawing.Color.Transparent;
            this.rtmViewControl19.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl19.HelperIcon = HelperIcon.None;
            this.rtmViewControl19.Location = new System.Drawing.Point(0, 504);
            this.rtmViewControl19.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl19.Name = StringTable.GetString263();
            this.rtmViewControl19.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl19.TabIndex = 74;
            this.rtmViewControl19.Value = null;
            this.rtmViewControl19.ValueTooltip = null;
            // 
            // rtmViewControl20
            // 
            this.rtmViewControl20.AutoSize = true;
            this.rtmViewControl20.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl20.HelperIcon = HelperIcon.IsLimited;
            this.rtmViewControl20.Location = new System.Drawing.Point(0, 532);
            this.rtmViewControl20.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl20.Name = StringTable.GetString264();
            this.rtmViewControl20.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl20.TabIndex = 75;
            this.rtmViewControl20.Value = null;
            this.rtmViewControl20.ValueTooltip = null;
            // 
            // rtmViewControl21
            // 
            this.rtmViewControl21.AutoSize = true;
            this.rtmViewControl21.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl21.HelperIcon = HelperIcon.IsLimited;
            this.rtmViewControl21.Location = new System.Drawing.Point(0, 560);
            this.rtmViewControl21.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl21.Name = StringTable.GetString265();
            this.rtmViewControl21.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl21.TabIndex = 76;
            this.rtmViewControl21.Value = null;
            this.rtmViewControl21.ValueTooltip = null;
            // 
            // rtmViewControl22
            // 
            this.rtmViewControl22.AutoSize = true;
            this.rtmViewControl22.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl22.HelperIcon = HelperIcon.IsLimited;
            this.rtmViewControl22.Location = new System.Drawing.Point(0, 588);
            this.rtmViewControl22.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl22.Name = StringTable.GetString266();
            this.rtmViewControl22.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl22.TabIndex = 77;
            this.rtmViewControl22.Value = null;
            this.rtmViewControl22.ValueTooltip = null;
            // 
            // rtmViewControl23
            // 
            this.rtmViewControl23.AutoSize = true;
            this.rtmViewControl23.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl23.HelperIcon = HelperIcon.IsLimited;
            this.rtmViewControl23.Location = new System.Drawing.Point(0, 616);
            this.rtmViewControl23.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl23.Name = StringTable.GetString267();
            this.rtmViewControl23.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl23.TabIndex = 78;
            this.rtmViewControl23.Value = null;
            this.rtmViewControl23.ValueTooltip = null;
            // 
            // rtmViewControl24
            // 
            this.rtmViewControl24.AutoSize = true;
            this.rtmViewControl24.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl24.HelperIcon = HelperIcon.IsLimited;
            this.rtmViewControl24.Location = new System.Drawing.Point(0, 644);
            this.rtmViewControl24.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl24.Name = StringTable.GetString268();
            this.rtmViewControl24.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl24.TabIndex = 79;
            this.rtmViewControl24.Value = null;
            this.rtmViewControl24.ValueTooltip = null;
            // 
            // rtmViewControl25
            // 
            this.rtmViewControl25.AutoSize = true;
            this.rtmViewControl25.FilterLevel = FilterLevels.SKIPPED;
            this.rtmViewControl25.HelperIcon = HelperIcon.IsLimited;
            this.rtmViewControl25.Location = new System.Drawing.Point(0, 672);
            this.rtmViewControl25.Margin = new System.Windows.Forms.Padding(0);
            this.rtmViewControl25.Name = StringTable.GetString269();
            this.rtmViewControl25.Size = new System.Drawing.Size(361, 28);
            this.rtmViewControl25.TabIndex = 80;
            this.rtmViewControl25.Value = null;
            this.rtmViewControl25.ValueTooltip = null;
            // 
            // RtmListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.flowLayoutPanelNames);
            this.Name = StringTable.GetString270();
            this.Size = new System.Drawing.Size(580, 532);
            this.flowLayoutPanelNames.ResumeLayout(false);
            this.flowLayoutPanelNames.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Its child order is the on-screen row order that dragging and sorting change.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelNames;
        private RtmViewControl rtmViewControl1;
        private RtmViewControl rtmViewControl2;
        private RtmViewControl rtmViewControl3;
        private RtmViewControl rtmViewControl4;
        private RtmViewControl rtmViewControl5;
        private RtmViewControl rtmViewControl6;
        private RtmViewControl rtmViewControl7;
        private RtmViewControl rtmViewControl8;
        private RtmViewControl rtmViewControl9;
        private RtmViewControl rtmViewControl10;
        private RtmViewControl rtmViewControl11;
        private RtmViewControl rtmViewControl12;
        private RtmViewControl rtmViewControl13;
        private RtmViewControl rtmViewControl14;
        private RtmViewControl rtmViewControl15;
        private RtmViewControl rtmViewControl16;
        private RtmViewControl rtmViewControl17;
        private RtmViewControl rtmViewControl18;
        private RtmViewControl rtmViewControl19;
        private RtmViewControl rtmViewControl20;
        private RtmViewControl rtmViewControl21;
        private RtmViewControl rtmViewControl22;
        private RtmViewControl rtmViewControl23;
        private RtmViewControl rtmViewControl24;
        private RtmViewControl rtmViewControl25;
        #endregion
    }
}
