/*
 * Shows tachograph readings in a WinForms control made of two grids stacked in a flow panel.
 * mainGrid is bound through a BindingSource to VehicleViewGridEntry rows built from an
 * ObservableCollection<TachoReading>. detailGrid, when visible, shows a copy of the selected main
 * row under its own headers. Adds and removes on the collection are mirrored into the binding
 * source by OnVehiclesChanged, which records the selection and scroll state first; OnListChanged
 * then restores them and resets those flags. Row indices of mainGrid are used directly as indexes
 * into the collection, so both must stay in the same order. Hover tooltips, a context menu, and
 * the Enter, Delete and F5 keys raise the activated, selected, confirmed and row-deleted
 * callbacks.
 */
using App.Core;
using App.Strings2;
using Almero.DSRC.Interface;
using Almero.Quick;
using Almero.Utils.Time;
using NLog;
using PresTacho.LanGen;
using PresTacho.Models;
using PresTacho.Properties;
using PresTacho.Views.Main.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace PresTacho.Controls
{
    using Strings = PresTacho.LanGen.Strings;

    internal class VehicleGridView : UserControl
    {
        public static Logger Logger = LogManager.GetCurrentClassLogger();
        private static readonly ResourceManager resources = Strings.ResourceManager;
        /// <summary>
        /// Seven header texts, one per designer column; ColumnHeaders applies them only when the
        /// count matches the grid's column count.
        /// </summary>
        private static readonly string[] defaultHeaders = new string[]
        {
            resources.GetString(StringTable.GetString313()),
            resources.GetString(StringTable.GetString314()),
            resources.GetString(StringTable.GetString315()),
            resources.GetString(StringTable.GetString316()),
            resources.GetString(StringTable.GetString317()),
            resources.GetString(StringTable.GetString318()),
            resources.GetString(StringTable.GetString319())
        };

        /// <summary>
        /// Subscriber lists for the Add/Remove methods below; each is invoked with null-conditional
        /// calls, so having no subscriber is allowed.
        /// </summary>
        private Action<TachoReading> itemActivated;
        private Action<TachoReading> itemSelected;
        private Action<TachoReading> itemConfirmed;
        private EventHandler rowDeleted;
        private BindingSource bindingSource;
        private Panel separatorPanel;
        /// <summary>
        /// Row the last context menu or key press acted on; OnConfirmClick, OnDeleteClick and
        /// OnContextMenuClosing read it, so it must be set before any of them runs.
        /// </summary>
        private DataGridViewRow contextRow;
        private ContextMenuStrip contextMenu;
        private Font boldFont;
        /// <summary>
        /// Cell captured on mouse move and read by ShowToolTip when hoverTimer fires; for
        /// detailGrid its row index is replaced with the selected main row's index.
        /// </summary>
        private DataGridViewCellMouseEventArgs hoverCellArgs;
        private ObservableCollection<TachoReading> vehicles;
        /// <summary>
        /// selectedRemoved, lastRemoved, hadSelection and firstDisplayedIndex are written by
        /// OnVehiclesChanged before the binding source changes and read by OnListChanged; the three
        /// flags are reset to false after every list change.
        /// </summary>
        private bool selectedRemoved;
        private bool lastRemoved;
        private bool hadSelection;
        private int firstDisplayedIndex;
        protected string[] headerTexts;
        private GridLayoutMode layoutMode;
        private int storedIndex;
        internal Color backColor;
        private List<VehicleViewGridEntry> entries = new List<VehicleViewGridEntry>();
        /// <summary>
        /// Delay in milliseconds between the pointer resting on a status or code cell and the
        /// tooltip appearing.
        /// </summary>
        private readonly Timer hoverTimer = new Timer() { Interval = 500 };
        /// <summary>
        /// Widths indexed by column number; the wide layout reads a 0 width for the image column
        /// and also hides that column.
        /// </summary>
        private int[] wideColumnWidths = new int[] { 0, 60, 107, 120, 60, 125, 145, 100 };
        private int[] compactColumnWidths = new int[] { 110, 55, 87, 80, 50, 115, 115 };
        private Color alternateRowColor = Color.White;
        protected internal Color rowColor = Color.WhiteSmoke;

        private IContainer components;
        private ToolTip toolTip;
        private FlowLayoutPanel flowPanel;
        public DataGridView mainGrid;
        private DataGridViewImageColumn mainImageColumn;
        private DataGridViewImageColumn mainStatusColumn;
        private DataGridViewTextBoxColumn mainDateColumn;
        private DataGridViewTextBoxColumn mainTachoDateColumn;
        private DataGridViewTextBoxColumn mainCodeColumn;
        private DataGridViewTextBoxColumn mainPlateColumn;
        private DataGridViewTextBoxColumn mainConfirmColumn;
        public DataGridView detailGrid;
        private DataGridViewImageColumn detailImageColumn;
        private DataGridViewImageColumn detailStatusColumn;
        private DataGridViewTextBoxColumn detailDateColumn;
        private DataGridViewTextBoxColumn detailTachoDateColumn;
        private DataGridViewTextBoxColumn detailCodeColumn;
        private DataGridViewTextBoxColumn detailPlateColumn;
        private DataGridViewTextBoxColumn detailConfirmColumn;

        /// <summary>
        /// InitializeComponent must run first because every later step uses the designer-made grids
        /// and panel. The separator is moved to child index 1 so it sits between detailGrid (index
        /// 0) and mainGrid. SetupGrid runs after the designer code, so its 1×1 bitmap null values
        /// replace the designer's status-column NullValue. A MaximumSize height of 0 leaves the
        /// detail grid's height unlimited while keeping its width clear of a vertical scroll bar.
        /// </summary>
        public VehicleGridView()
        {
            InitializeComponent();
            separatorPanel = CreateSeparator();
            separatorPanel.Visible = false;
            flowPanel.Controls.Add(separatorPanel);
            flowPanel.Controls.SetChildIndex(separatorPanel, 1);
            flowPanel.Resize += OnFlowPanelResize;
            SetupGrid(detailGrid);
            SetupGrid(mainGrid);
            mainGrid.RowsDefaultCellStyle.BackColor = rowColor;
            mainGrid.AlternatingRowsDefaultCellStyle.BackColor = GetAlternateRowColor();
            ColumnHeaders = defaultHeaders;
            hoverTimer.Tick += OnHoverTimerTick;
            detailGrid.SelectionChanged += OnDetailSelectionChanged;
            detailGrid.Visible = false;
            detailGrid.VisibleChanged += OnDetailVisibleChanged;
            detailGrid.MaximumSize = new Size(flowPanel.ClientSize.Width - SystemInformation.VerticalScrollBarWidth, 0);
        }

        public void AddItemActivated(Action<TachoReading> handler)
        {
            itemActivated += handler;
        }

        public void RemoveItemActivated(Action<TachoReading> handler)
        {
            itemActivated -= handler;
        }

        public void AddItemSelected(Action<TachoReading> handler)
        {
            itemSelected += handler;
        }

        public void RemoveItemSelected(Action<TachoReading> handler)
        {
            itemSelected -= handler;
        }

        internal void AddItemConfirmed(Action<TachoReading> handler)
        {
            itemConfirmed += handler;
        }

        internal void RemoveItemConfirmed(Action<TachoReading> handler)
        {
            itemConfirmed -= handler;
        }

        public void AddRowDeleted(EventHandler handler)
        {
            rowDeleted += handler;
        }

        public void RemoveRowDeleted(EventHandler handler)
        {
            rowDeleted -= handler;
        }

        /// <summary>
        /// Rebuilds the detail grid from the current main selection. Height is first reduced to the
        /// header height and grows by the cloned row's height, so with no selection only the
        /// headers remain. The clone's menu enables Confirm only when the reading has RTM data;
        /// Delete is always enabled.
        /// </summary>
        private void RefreshDetailRow()
        {
            detailGrid.SuspendLayout();
            detailGrid.Rows.Clear();
            detailGrid.Height = detailGrid.ColumnHeadersHeight;
            DataGridViewRow row = CommonExtensions.GetFirstSelectedRow(mainGrid);
            if (row != null)
            {
                int index = row.Index;
                row = CommonExtensions.CloneRow(row);
                EventHandler confirmHandler = null;
                if (GetVehicles()[index].HasRtmData)
                {
                    confirmHandler = OnDetailConfirmClick;
                }
                row.ContextMenuStrip = CreateContextMenu(confirmHandler, OnDetailDeleteClick);
                detailGrid.Rows.Add(row);
                detailGrid.Height += row.Height;
            }
            detailGrid.ResumeLayout();
        }

        private void SyncDetailColumnWidths()
        {
            foreach (DataGridViewColumn column in detailGrid.Columns)
            {
                column.Width = mainGrid.Columns[column.Index].Width;
            }
        }

        public bool IsDetailVisible()
        {
            return detailGrid.Visible;
        }

        /// <summary>
        /// The detail row is refreshed even when hiding. Column widths are copied from mainGrid
        /// only on a change from hidden to visible.
        /// </summary>
        public void SetDetailVisible(bool visible)
        {
            RefreshDetailRow();
            if (!detailGrid.Visible & visible)
            {
                SyncDetailColumnWidths();
            }
            detailGrid.Visible = visible;
        }

        private bool IsDetailHidden
        {
            get { return !IsDetailVisible(); }
        }

        public ObservableCollection<TachoReading> GetVehicles()
        {
            return vehicles;
        }

        /// <summary>
        /// A null value is ignored and the current collection stays bound. Otherwise the handler
        /// moves from the old collection to the new one, and entries and the BindingSource are
        /// rebuilt in the collection's order, so row i matches reading i.
        /// </summary>
        public void SetVehicles(ObservableCollection<TachoReading> value)
        {
            if (value != null)
            {
                if (vehicles != null)
                {
                    vehicles.CollectionChanged -= OnVehiclesChanged;
                }
                vehicles = value;
                vehicles.CollectionChanged += OnVehiclesChanged;
                entries = new List<VehicleViewGridEntry>();
                VehicleViewGridEntry entry;
                foreach (TachoReading reading in vehicles)
                {
                    entry = CreateEntry(reading);
                    entries.Add(entry);
                }
                bindingSource = new BindingSource() { DataSource = entries };
                bindingSource.ListChanged += OnListChanged;
                ThreadSafe.ControlAction(mainGrid, c => mainGrid.DataSource = bindingSource);
            }
        }

        /// <summary>
        /// GetFirstRow returns -1 when no row is displayed, for example with an empty grid; that
        /// case is reported as 0 so it can be used as a scroll position.
        /// </summary>
        private int FirstDisplayedRowIndex
        {
            get
            {
                int index = mainGrid.Rows.GetFirstRow(DataGridViewElementStates.Displayed);
                if (index < 0)
                {
                    return 0;
                }
                return index;
            }
        }

        private bool HasSelection
        {
            get { return mainGrid.SelectedRows.Count > 0; }
        }

        /// <summary>
        /// The tooltip and timer are stopped, and the selection handler is detached, so binding
        /// updates don't raise itemSelected until OnListChanged reattaches it. Only Add and Remove
        /// actions are mirrored. Each added reading is inserted at row 0, so NewItems [A, B] ends
        /// with B on row 0 and A on row 1.
        /// </summary>
        private void OnVehiclesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            HideToolTip();
            hoverTimer.Stop();
            mainGrid.SelectionChanged -= OnMainSelectionChanged;
            hadSelection = HasSelection;
            firstDisplayedIndex = FirstDisplayedRowIndex;
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (TachoReading added in e.NewItems)
                {
                    VehicleViewGridEntry entry = CreateEntry(added);
                    ThreadSafe.ControlAction(this, c => bindingSource.Insert(0, entry));
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // The selected entry and the last row are read before any removal, so
                // selectedRemoved and lastRemoved describe the grid as it was; |= keeps a flag set
                // when several items are removed.
                VehicleViewGridEntry selectedEntry = mainGrid.SelectedRows.Count == 0 ? null : mainGrid.SelectedRows[0].DataBoundItem as VehicleViewGridEntry;
                foreach (TachoReading removed in e.OldItems)
                {
                    // Entries are matched to readings by Id, which CreateEntry fills from
                    // RideIdentifier with the same uint cast.
                    VehicleViewGridEntry entry = entries.FirstOrDefault(x => x.Id == (uint)removed.RideIdentifier);
                    selectedRemoved |= selectedEntry?.Id == entry.Id;
                    int lastIndex = mainGrid.Rows.Count - 1;
                    lastRemoved |= (mainGrid.Rows[lastIndex].DataBoundItem as VehicleViewGridEntry)?.Id == entry.Id;
                    if (entry != null)
                    {
                        ThreadSafe.ControlAction(this, c => bindingSource.Remove(entry));
                    }
                }
            }
        }

        /// <summary>
        /// AutoGenerateColumns is off, so only the designer's seven columns appear. Columns 0 and 1
        /// are image columns; their null value becomes an empty 1×1 bitmap, so a missing image
        /// draws nothing.
        /// </summary>
        private void SetupGrid(DataGridView grid)
        {
            grid.AutoGenerateColumns = false;
            grid.AllowUserToResizeRows = false;
            grid.Columns[0].DefaultCellStyle.NullValue = new Bitmap(1, 1);
            grid.Columns[1].DefaultCellStyle.NullValue = new Bitmap(1, 1);
            grid.CellFormatting += OnCellFormatting;
            grid.BackgroundColor = Control.DefaultBackColor;
        }

        /// <summary>
        /// Each right-click disposes the previous menu and builds a new one. Items[0] is the
        /// Confirm item created first by CreateContextMenu; it is enabled only when the clicked
        /// row's reading has RTM data. A row that is not selected is tinted light blue until
        /// OnContextMenuClosing clears the tint.
        /// </summary>
        private void OnRowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            contextMenu?.Dispose();
            e.ContextMenuStrip = contextMenu = CreateContextMenu(OnConfirmClick, OnDeleteClick);
            e.ContextMenuStrip.Closing += OnContextMenuClosing;
            contextRow = grid.Rows[e.RowIndex];
            e.ContextMenuStrip.Items[0].Enabled = GetVehicles().ElementAt(contextRow.Index).HasRtmData;
            if (!contextRow.Selected)
            {
                SetRowBackColor(contextRow, Color.LightBlue);
            }
        }

        private Panel CreateSeparator()
        {
            Panel panel = new Panel() { AutoSize = false, Height = 2, Width = flowPanel.Width };
            Label line = new Label() { Text = string.Empty, BorderStyle = BorderStyle.Fixed3D, AutoSize = false, Anchor = AnchorStyles.None, Height = 2, Width = panel.Width };
            panel.Controls.Add(line);
            return panel;
        }

        /// <summary>
        /// Height left for mainGrid in the flow panel. Example: client height 556, detail grid 80,
        /// separator 2, a 17-pixel scroll bar: used = 80 + 2 + 17 − 5 = 94, so mainGrid gets 462.
        /// </summary>
        private int GetMainGridHeight()
        {
            int height = flowPanel.ClientSize.Height;
            if (IsDetailVisible())
            {
                int used = detailGrid.Height + separatorPanel.Height + SystemInformation.HorizontalScrollBarHeight - 5;
                height -= used;
            }
            return height;
        }

        /// <summary>
        /// Rows beyond the collection's count are skipped, because the code indexes vehicles by
        /// row. For columns 2 and 3 every space becomes a line break, so "ABC 123" shows as two
        /// lines. Column 3 is drawn in bold red when the reading has a Monitor and its card
        /// identification rejects the monitor's current time. A reading without a Monitor counts as
        /// valid.
        /// </summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex < GetVehicles().Count)
            {
                GridColumn column = (GridColumn)e.ColumnIndex;
                if (column == GridColumn.Name || column == GridColumn.Date)
                {
                    string text = e.Value as string;
                    if (!string.IsNullOrEmpty(text))
                    {
                        e.Value = string.Join(Environment.NewLine, text.Split(new char[] { ' ' }));
                    }
                }
                if (column == GridColumn.Date)
                {
                    TachoReading reading = GetVehicles()[e.RowIndex];
                    bool valid = reading.Monitor == null;
                    DataGridViewCellStyle rowStyle;
                    if (!valid)
                    {
                        UnixTime time = reading.Monitor != null ? new UnixTime(reading.Monitor.CurrentDateTime) : UnixTime.EPOCH;
                        valid = reading.CardIdentification.IsValidDatetime(time);
                    }
                    // Odd rows use the alternating style. A valid cell gets the grid font and the
                    // row style's fore colour back, keeping the current colour when the row style
                    // sets none.
                    rowStyle = e.RowIndex % 2 != 0 ? mainGrid.AlternatingRowsDefaultCellStyle : mainGrid.RowsDefaultCellStyle;
                    if (valid)
                    {
                        e.CellStyle.Font = mainGrid.DefaultCellStyle.Font;
                        e.CellStyle.ForeColor = rowStyle.ForeColor.IsEmpty ? e.CellStyle.ForeColor : rowStyle.ForeColor;
                        return;
                    }
                    // The bold font is created once, on the first invalid cell, and reused;
                    // Dispose releases it.
                    e.CellStyle.Font = boldFont = boldFont ?? new Font(mainGrid.DefaultCellStyle.Font, FontStyle.Bold);
                    e.CellStyle.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// The tooltip object is recreated here because HideToolTip disposes it and sets it to
        /// null. It appears half a cursor size below and right of the pointer. The point is taken
        /// relative to this control but shown on flowPanel, which fills the control from (0,0).
        /// Column 1 shows the upper-cased status text and column 4 the translated code. The
        /// int.MaxValue duration keeps it up until HideToolTip runs, and empty text shows nothing.
        /// </summary>
        private void ShowToolTip()
        {
            toolTip = toolTip ?? new ToolTip();
            TachoReading reading = GetVehicles()[hoverCellArgs.RowIndex];
            Point location = PointToClient(Cursor.Position);
            location.X = location.X + Cursor.Size.Width / 2;
            location.Y = location.Y + Cursor.Size.Height / 2;
            string text = null;
            if (hoverCellArgs.ColumnIndex == 1)
            {
                text = GetStatusText(reading.Status).ToUpper();
            }
            else if (hoverCellArgs.ColumnIndex == 4)
            {
                string value = mainGrid.Rows[hoverCellArgs.RowIndex].Cells[hoverCellArgs.ColumnIndex].Value as string;
                text = TranslateCodes(value);
            }
            if (!string.IsNullOrEmpty(text))
            {
                toolTip.Show(text, flowPanel, location, int.MaxValue);
            }
        }

        /// <summary>
        /// Looks up the whole string first, then each '?'-separated part, joining the translations
        /// with a separator string. TryGetValue sets result to null when the whole string is
        /// missing. If any part is also missing, the indexer throws, the catch swallows it, and
        /// null is returned. Example: "A?B" with both parts known gives the two translations
        /// joined; with B unknown it gives null.
        /// </summary>
        private string TranslateCodes(string codes)
        {
            if (string.IsNullOrEmpty(codes))
            {
                return string.Empty;
            }
            string result = string.Empty;
            Dictionary<string, string> translations = (Dictionary<string, string>)resources.GetObject(StringTable.GetString279());
            if (!translations.TryGetValue(codes, out result))
            {
                try
                {
                    string[] parts = codes.Split(new char[] { '?' });
                    parts = parts.Select(part => translations[part]).ToArray();
                    result = string.Join(StringTable.GetString121(), parts);
                }
                catch
                {
                }
            }
            return result;
        }

        private void SetRowBackColor(DataGridViewRow row, Color color)
        {
            foreach (DataGridViewCell cell in row.Cells)
            {
                cell.Style.BackColor = color;
            }
        }

        /// <summary>
        /// Item order matters: Confirm is Items[0] and Delete is Items[1]. A null handler leaves
        /// that item disabled.
        /// </summary>
        private ContextMenuStrip CreateContextMenu(EventHandler confirmHandler, EventHandler deleteHandler)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            ToolStripItem item = menu.Items.Add(resources.GetString(StringTable.GetString280()), Resources.IKONA_menu_rozwijane_zapisz);
            if (confirmHandler != null)
            {
                item.Click += confirmHandler;
            }
            else
            {
                item.Enabled = false;
            }
            item = menu.Items.Add(resources.GetString(StringTable.GetString281()), Resources.IKONA_menu_rozwijane_kosz);
            if (deleteHandler != null)
            {
                item.Click += deleteHandler;
                return menu;
            }
            item.Enabled = false;
            return menu;
        }

        /// <summary>
        /// Reattaches the selection handler detached in OnVehiclesChanged, each time before
        /// SelectRow so the new selection raises itemSelected, and after ClearSelection so clearing
        /// does not. After an add with the detail hidden, the new top row is selected and scrolled
        /// into view. With the detail shown, row 0 is selected only if nothing was selected before;
        /// otherwise the earlier scroll position is kept.
        /// </summary>
        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                if (IsDetailHidden)
                {
                    mainGrid.ClearSelection();
                    mainGrid.SelectionChanged += OnMainSelectionChanged;
                    CommonExtensions.SelectRow(mainGrid, 0);
                    mainGrid.FirstDisplayedScrollingRowIndex = 0;
                    bindingSource.Position = 0;
                }
                else if (!hadSelection)
                {
                    mainGrid.ClearSelection();
                    mainGrid.SelectionChanged += OnMainSelectionChanged;
                    CommonExtensions.SelectRow(mainGrid, 0);
                }
                else
                {
                    mainGrid.SelectionChanged += OnMainSelectionChanged;
                    mainGrid.FirstDisplayedScrollingRowIndex = firstDisplayedIndex;
                }
            }
            else if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                // If the removed row was selected and was also the last row, the selection is
                // cleared, listeners get null and the detail row empties. Otherwise the row above
                // the removed one is selected: removing row 3 selects row 2, and removing row 0
                // clamps −1 to 0.
                if (selectedRemoved)
                {
                    mainGrid.SelectionChanged += OnMainSelectionChanged;
                    if (lastRemoved)
                    {
                        itemSelected?.Invoke(null);
                        mainGrid.ClearSelection();
                        RefreshDetailRow();
                    }
                    else
                    {
                        int index = RangeMath.Clamp(e.NewIndex - 1, 0, mainGrid.RowCount - 1);
                        mainGrid.ClearSelection();
                        CommonExtensions.SelectRow(mainGrid, index);
                    }
                }
                else
                {
                    if (!hadSelection)
                    {
                        mainGrid.ClearSelection();
                    }
                    mainGrid.SelectionChanged += OnMainSelectionChanged;
                }
                // The earlier scroll position is restored only while it still points at an
                // existing row.
                if (firstDisplayedIndex <= GetVehicles().Count - 1)
                {
                    mainGrid.FirstDisplayedScrollingRowIndex = firstDisplayedIndex;
                }
            }
            selectedRemoved = false;
            lastRemoved = false;
            hadSelection = false;
        }

        private static string GetConfirmText(bool confirmed)
        {
            return resources.GetString(confirmed ? StringTable.GetString283() : StringTable.GetString282());
        }

        private string GetStatusText(TransitStatus status)
        {
            switch (status)
            {
                case TransitStatus.STOP:
                    return resources.GetString(StringTable.GetString284());
                case TransitStatus.ALERT:
                    return resources.GetString(StringTable.GetString285());
                case TransitStatus.PASS:
                    return resources.GetString(StringTable.GetString286());
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Any status other than the three listed gets the stop image, while GetStatusText returns
        /// an empty string for it, so no tooltip is shown.
        /// </summary>
        private Image GetStatusImage(TransitStatus status)
        {
            switch (status)
            {
                case TransitStatus.STOP:
                    return Resources.ListStop;
                case TransitStatus.ALERT:
                    return Resources.ListAlert;
                case TransitStatus.PASS:
                    return Resources.ListOk;
                default:
                    return Resources.ListStop;
            }
        }

        /// <summary>
        /// The reading's time is converted to local time before formatting. The tacho time column
        /// stays empty when the reading has no Monitor. The confirm text reflects the reading's
        /// Manipulated flag.
        /// </summary>
        private VehicleViewGridEntry CreateEntry(TachoReading reading)
        {
            DateTime localTime = ((DateTime)reading.Time).ToLocalTime();
            VehicleViewGridEntry entry = new VehicleViewGridEntry()
            {
                Id = (uint)reading.RideIdentifier,
                Image = reading.Image,
                Status = GetStatusImage(reading.Status),
                DateTime = localTime.ToString(StringTable.GetString287())
            };
            RTM monitor = reading.Monitor;
            string tachoTime;
            if (monitor == null)
            {
                tachoTime = null;
            }
            else
            {
                tachoTime = monitor.CurrentDateTime.ToString(StringTable.GetString287());
            }
            if (tachoTime == null)
            {
                tachoTime = string.Empty;
            }
            entry.DateTimeTacho = tachoTime;
            entry.Country = reading.Code;
            entry.VRN = reading.Description;
            entry.Confirm = GetConfirmText(reading.Manipulated);
            return entry;
        }

        /// <summary>
        /// Writes the confirmed text straight into cell 6; used on the unbound cloned detail row,
        /// which a binding reset would not refresh.
        /// </summary>
        private static void MarkConfirmed(DataGridViewRow row)
        {
            row.Cells[6].Value = GetConfirmText(true);
        }

        /// <summary>
        /// Changes the bound entry and calls ResetItem so mainGrid redraws that row. Rows without a
        /// VehicleViewGridEntry are left unchanged.
        /// </summary>
        private void ConfirmEntry(DataGridViewRow row)
        {
            VehicleViewGridEntry entry = row.DataBoundItem as VehicleViewGridEntry;
            if (entry != null)
            {
                entry.Confirm = GetConfirmText(true);
                bindingSource.ResetItem(row.Index);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] ColumnHeaders
        {
            get
            {
                return headerTexts;
            }
            // The array is stored even when its length differs from the column count; it is
            // applied to both grids only when the count matches. detailGrid is indexed with the
            // same i, so both grids must keep the same number of columns.
            set
            {
                headerTexts = value;
                if (headerTexts != null && headerTexts.Length == mainGrid.Columns.Count)
                {
                    for (int i = 0; i < mainGrid.Columns.Count; i++)
                    {
                        detailGrid.Columns[i].HeaderText = headerTexts[i];
                        mainGrid.Columns[i].HeaderText = headerTexts[i];
                    }
                }
            }
        }

        public GridLayoutMode GetLayoutMode()
        {
            return layoutMode;
        }

        /// <summary>
        /// Column widths and row template height are set on both grids, then the control is redrawn
        /// through ThreadSafe.ControlAction.
        /// </summary>
        public void SetLayoutMode(GridLayoutMode mode)
        {
            layoutMode = mode;
            ApplyLayout();
            ThreadSafe.ControlAction(this, c => c.Refresh());
        }

        /// <summary>
        /// Loops over headerTexts.Length, so ColumnHeaders must be set before this runs. Column 0
        /// ends up hidden, and the 35-pixel template height applies to rows created afterwards.
        /// </summary>
        internal void ApplyWideLayout(DataGridView grid)
        {
            for (int i = 0; i < headerTexts.Length; i++)
            {
                grid.Columns[i].Width = wideColumnWidths[i];
                grid.Columns[i].Visible = true;
            }
            grid.Columns[0].Visible = false;
            grid.RowTemplate.Height = 35;
        }

        /// <summary>
        /// All columns, including the image column, are shown; new rows get the 55-pixel template
        /// height.
        /// </summary>
        internal void ApplyCompactLayout(DataGridView grid)
        {
            for (int i = 0; i < headerTexts.Length; i++)
            {
                grid.Columns[i].Width = compactColumnWidths[i];
                grid.Columns[i].Visible = true;
            }
            grid.RowTemplate.Height = 55;
        }

        /// <summary>
        /// Each GridLayoutMode value selects one layout method, and the same method is applied to
        /// both grids so their columns stay aligned.
        /// </summary>
        internal void ApplyLayout()
        {
            Action<DataGridView> apply = null;
            if (layoutMode == GridLayoutMode.Standard)
            {
                apply = ApplyWideLayout;
            }
            if (layoutMode == GridLayoutMode.Compact)
            {
                apply = ApplyCompactLayout;
            }
            apply(mainGrid);
            apply(detailGrid);
        }

        public int GetStoredIndex()
        {
            return storedIndex;
        }

        public void SetStoredIndex(int index)
        {
            storedIndex = index;
        }

        public Color GetAlternateRowColor()
        {
            return alternateRowColor;
        }

        public void SetAlternateRowColor(Color color)
        {
            alternateRowColor = color;
            mainGrid.AlternatingRowsDefaultCellStyle.BackColor = alternateRowColor;
        }

        public Color GetRowColor()
        {
            return rowColor;
        }

        public void SetRowColor(Color color)
        {
            rowColor = color;
            mainGrid.RowsDefaultCellStyle.BackColor = rowColor;
        }

        /// <summary>
        /// The getter returns the stored field, not the base property; setting it also colours
        /// mainGrid's background.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return backColor;
            }
            set
            {
                backColor = value;
                base.BackColor = value;
                mainGrid.BackgroundColor = value;
            }
        }

        /// <summary>
        /// Only hides and disposes the tooltip when GetToolTip reports text for flowPanel;
        /// ShowToolTip then creates a new one.
        /// </summary>
        private void HideToolTip()
        {
            ThreadSafe.ControlAction(flowPanel, c =>
            {
                if (!string.IsNullOrEmpty(toolTip?.GetToolTip(flowPanel) ?? string.Empty))
                {
                    toolTip.Hide(flowPanel);
                    toolTip.Dispose();
                    toolTip = null;
                }
            });
        }

        /// <summary>
        /// Negative indices, such as a double-click on the header row, and the case with no
        /// subscribers are ignored.
        /// </summary>
        private void ActivateItem(int index)
        {
            if (index >= 0 && itemActivated != null)
            {
                TachoReading reading = GetVehicles()[index];
                itemActivated(reading);
            }
        }

        private void OnMainCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            ActivateItem(e.RowIndex);
        }

        /// <summary>
        /// The detail row is a copy, so the activated reading is taken from the selected main row.
        /// </summary>
        private void OnDetailCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                DataGridViewRow row = CommonExtensions.GetFirstSelectedRow(mainGrid);
                if (row != null)
                {
                    ActivateItem(row.Index);
                }
            }
        }

        /// <summary>
        /// MultiSelect is off on mainGrid, so more than one selected row is treated as an error. An
        /// empty selection passes null to itemSelected.
        /// </summary>
        private void OnMainSelectionChanged(object sender, EventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (grid.SelectedRows.Count > 1)
            {
                throw new InvalidOperationException(StringTable.GetString288());
            }
            TachoReading selected = null;
            if (grid.SelectedRows.Count > 0)
            {
                int index = grid.SelectedRows[0].Index;
                selected = GetVehicles()[index];
            }
            if (IsDetailVisible())
            {
                RefreshDetailRow();
            }
            itemSelected?.Invoke(selected);
        }

        private void OnCellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            hoverTimer.Stop();
        }

        /// <summary>
        /// Repeated move events at the same location are ignored. The || conditions read as: header
        /// row, or a column other than 1 or 4, or no main selection. The row index is swapped for
        /// the selected main row's index because ShowToolTip reads values from mainGrid.
        /// </summary>
        private void OnDetailCellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (hoverCellArgs != null && hoverCellArgs.Location == e.Location)
            {
                return;
            }
            HideToolTip();
            hoverTimer.Stop();
            if (e.RowIndex < 0 || e.ColumnIndex != 1 && e.ColumnIndex != 4 || !HasSelection)
            {
                return;
            }
            int rowIndex = CommonExtensions.GetFirstSelectedRow(mainGrid)?.Index ?? -1;
            if (rowIndex >= 0)
            {
                hoverCellArgs = new DataGridViewCellMouseEventArgs(e.ColumnIndex, rowIndex, e.X, e.Y, e);
                hoverTimer.Start();
            }
        }

        /// <summary>
        /// Same hover rules as the detail grid, but the event arguments are kept as they are,
        /// because the row already belongs to mainGrid.
        /// </summary>
        private void OnMainCellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (hoverCellArgs != null && hoverCellArgs.Location == e.Location)
            {
                return;
            }
            HideToolTip();
            hoverTimer.Stop();
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex == 1 || e.ColumnIndex == 4)
                {
                    hoverCellArgs = e;
                    hoverTimer.Start();
                }
            }
        }

        /// <summary>
        /// Handles only Enter (activate), Delete and F5 (confirm), and only with a selected row.
        /// contextRow is set first because OnDeleteClick reads it. F5 confirms only readings with
        /// RTM data, updating the bound entry, the detail copy's cell 6 and the grid row before
        /// raising itemConfirmed.
        /// </summary>
        private void OnMainKeyDown(object sender, KeyEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Delete && e.KeyCode != Keys.F5)
            {
                return;
            }
            if (grid.SelectedRows.Count <= 0)
            {
                return;
            }
            int index = grid.SelectedRows?[0].Index ?? -1;
            if (index >= 0)
            {
                contextRow = grid.Rows[index];
                if (e.KeyCode == Keys.Enter)
                {
                    TachoReading reading = GetVehicles()[index];
                    itemActivated?.Invoke(reading);
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    OnDeleteClick(mainGrid, new EventArgs());
                }
                else if (e.KeyCode == Keys.F5)
                {
                    if (IsDetailHidden)
                    {
                        grid.FirstDisplayedScrollingRowIndex = index;
                    }
                    TachoReading reading = GetVehicles()[index];
                    if (reading.HasRtmData)
                    {
                        VehicleViewGridEntry entry = (VehicleViewGridEntry)grid.SelectedRows[0].DataBoundItem;
                        entry.Confirm = GetConfirmText(true);
                        if (detailGrid.Rows.Count > 0)
                        {
                            detailGrid.Rows[0].Cells[6].Value = entry.Confirm;
                        }
                        bindingSource.ResetItem(index);
                        itemConfirmed?.Invoke(reading);
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Copies a resized column's width to the same column of the other grid. The index check
        /// guards against the two grids having different column counts.
        /// </summary>
        private void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            DataGridView other = null;
            if (sender == mainGrid)
            {
                other = detailGrid;
            }
            else if (sender == detailGrid)
            {
                other = mainGrid;
            }
            if (other != null && e.Column.Index < other.Columns.Count)
            {
                other.Columns[e.Column.Index].Width = e.Column.Width;
            }
        }

        /// <summary>
        /// detailGrid has no scroll bars, so it follows mainGrid's horizontal offset; vertical
        /// scrolling is ignored.
        /// </summary>
        private void OnMainScroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
            {
                return;
            }
            detailGrid.HorizontalScrollingOffset = e.NewValue;
        }

        /// <summary>
        /// Acts on the row the menu was opened on. With the detail hidden, that row is selected and
        /// scrolled to the top. Otherwise the detail copy is marked when the row is the selected
        /// one.
        /// </summary>
        private void OnConfirmClick(object sender, EventArgs e)
        {
            ConfirmEntry(contextRow);
            int index = contextRow.Index;
            if (IsDetailHidden)
            {
                mainGrid.ClearSelection();
                CommonExtensions.SelectRow(mainGrid, index);
                mainGrid.FirstDisplayedScrollingRowIndex = index;
            }
            else if (contextRow.Selected && detailGrid.Rows.Count > 0)
            {
                MarkConfirmed(CommonExtensions.GetFirstRow(detailGrid));
            }
            itemConfirmed?.Invoke(GetVehicles()[index]);
        }

        /// <summary>
        /// When the detail grid is shown and the context row is the selected one, deletion goes
        /// through OnDetailDeleteClick. Removing from the collection starts OnVehiclesChanged and
        /// then OnListChanged, which rebind and reselect. Once the collection is empty, the detail
        /// row is cleared as well.
        /// </summary>
        private void OnDeleteClick(object sender, EventArgs e)
        {
            bool selected = contextRow?.Selected ?? false;
            if (IsDetailVisible() & selected)
            {
                OnDetailDeleteClick(null, e);
            }
            else
            {
                int index = contextRow.Index;
                GetVehicles().RemoveAt(index);
                rowDeleted?.Invoke(sender, e);
            }
            if (GetVehicles().Count == 0)
            {
                detailGrid.Rows.Clear();
            }
        }

        /// <summary>
        /// Marks the detail copy, then confirms and reports the selected main row it was cloned
        /// from.
        /// </summary>
        private void OnDetailConfirmClick(object sender, EventArgs e)
        {
            DataGridViewRow row = CommonExtensions.GetFirstRow(detailGrid);
            if (row != null)
            {
                MarkConfirmed(row);
                row = CommonExtensions.GetFirstSelectedRow(mainGrid);
                ConfirmEntry(row);
                itemConfirmed?.Invoke(GetVehicles()[row.Index]);
            }
        }

        /// <summary>
        /// Removes the selected main row's reading from the collection; without a selection nothing
        /// happens.
        /// </summary>
        private void OnDetailDeleteClick(object sender, EventArgs e)
        {
            DataGridViewRow row = CommonExtensions.GetFirstSelectedRow(mainGrid);
            if (row != null)
            {
                int index = row.Index;
                GetVehicles().RemoveAt(index);
                rowDeleted?.Invoke(sender, e);
            }
        }

        private void OnFlowPanelResize(object sender, EventArgs e)
        {
            mainGrid.Height = GetMainGridHeight();
        }

        /// <summary>
        /// Color.Empty removes the light-blue tint so the row falls back to its row style colours;
        /// a selected row was never tinted.
        /// </summary>
        private void OnContextMenuClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (!contextRow.Selected)
            {
                SetRowBackColor(contextRow, Color.Empty);
            }
        }

        /// <summary>
        /// Stopping first makes the timer fire once per hover.
        /// </summary>
        private void OnHoverTimerTick(object sender, EventArgs e)
        {
            hoverTimer.Stop();
            ShowToolTip();
        }

        /// <summary>
        /// Clears any selection at once, so the cloned detail row is never drawn highlighted.
        /// </summary>
        private void OnDetailSelectionChanged(object sender, EventArgs e)
        {
            detailGrid.ClearSelection();
        }

        /// <summary>
        /// While the detail grid is shown, mainGrid hides its headers and column resizing, so the
        /// detail grid's headers take that role. Heights are recalculated from the detail header
        /// plus its single row.
        /// </summary>
        private void OnDetailVisibleChanged(object sender, EventArgs e)
        {
            mainGrid.Height = flowPanel.ClientSize.Height;
            mainGrid.ColumnHeadersVisible = !detailGrid.Visible;
            mainGrid.AllowUserToResizeColumns = !detailGrid.Visible;
            separatorPanel.Visible = detailGrid.Visible;
            if (detailGrid.Visible)
            {
                int rowHeight = CommonExtensions.GetFirstRow(detailGrid)?.Height ?? 0;
                detailGrid.Height = detailGrid.ColumnHeadersHeight + rowHeight;
            }
            mainGrid.Height = GetMainGridHeight();
        }

        /// <summary>
        /// Also releases the last context menu and the lazily created bold font, which are not held
        /// in components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                contextMenu?.Dispose();
                boldFont?.Dispose();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both grids get the same seven columns in the same order and bound to the same
        /// properties. Code elsewhere addresses them by index (0 image, 1 status, 4 code, 6
        /// confirm) and copies widths by index. detailGrid is docked at the top and mainGrid at the
        /// bottom of the flow panel.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle detailHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle detailCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle detailRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle detailStatusStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle mainHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle mainCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle mainRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle mainStatusStyle = new DataGridViewCellStyle();
            toolTip = new ToolTip(components);
            flowPanel = new FlowLayoutPanel();
            detailGrid = new DataGridView();
            detailImageColumn = new DataGridViewImageColumn();
            detailStatusColumn = new DataGridViewImageColumn();
            detailDateColumn = new DataGridViewTextBoxColumn();
            detailTachoDateColumn = new DataGridViewTextBoxColumn();
            detailCodeColumn = new DataGridViewTextBoxColumn();
            detailPlateColumn = new DataGridViewTextBoxColumn();
            detailConfirmColumn = new DataGridViewTextBoxColumn();
            mainGrid = new DataGridView();
            mainImageColumn = new DataGridViewImageColumn();
            mainStatusColumn = new DataGridViewImageColumn();
            mainDateColumn = new DataGridViewTextBoxColumn();
            mainTachoDateColumn = new DataGridViewTextBoxColumn();
            mainCodeColumn = new DataGridViewTextBoxColumn();
            mainPlateColumn = new DataGridViewTextBoxColumn();
            mainConfirmColumn = new DataGridViewTextBoxColumn();
            flowPanel.SuspendLayout();
            ((ISupportInitialize)detailGrid).BeginInit();
            ((ISupportInitialize)mainGrid).BeginInit();
            SuspendLayout();
            // 
            // flowPanel
            // 
            flowPanel.Controls.Add(detailGrid);
            flowPanel.Controls.Add(mainGrid);
            flowPanel.Dock = DockStyle.Fill;
            flowPanel.Location = new Point(0, 0);
            flowPanel.Margin = new Padding(4);
            flowPanel.Name = StringTable.GetString289();
            flowPanel.Size = new Size(843, 556);
            flowPanel.TabIndex = 0;
            // 
            // detailGrid
            // 
            detailGrid.AllowUserToAddRows = false;
            detailGrid.AllowUserToDeleteRows = false;
            detailGrid.AllowUserToResizeRows = false;
            detailGrid.BackgroundColor = Color.Gainsboro;
            detailGrid.BorderStyle = BorderStyle.None;
            detailGrid.CellBorderStyle = DataGridViewCellBorderStyle.None;
            detailGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            detailHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            detailHeaderStyle.BackColor = Color.DimGray;
            detailHeaderStyle.Font = new Font(StringTable.GetString156(), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)238);
            detailHeaderStyle.ForeColor = SystemColors.WindowText;
            detailHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            detailHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            detailHeaderStyle.WrapMode = DataGridViewTriState.True;
            detailGrid.ColumnHeadersDefaultCellStyle = detailHeaderStyle;
            detailGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            detailGrid.Columns.AddRange(new DataGridViewColumn[] { detailImageColumn, detailStatusColumn, detailDateColumn, detailTachoDateColumn, detailCodeColumn, detailPlateColumn, detailConfirmColumn });
            detailCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            detailCellStyle.BackColor = SystemColors.Window;
            detailCellStyle.Font = new Font(StringTable.GetString156(), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)238);
            detailCellStyle.ForeColor = SystemColors.ControlText;
            detailCellStyle.SelectionBackColor = SystemColors.Highlight;
            detailCellStyle.SelectionForeColor = SystemColors.HighlightText;
            detailCellStyle.WrapMode = DataGridViewTriState.True;
            detailGrid.DefaultCellStyle = detailCellStyle;
            detailGrid.Dock = DockStyle.Top;
            detailGrid.ImeMode = ImeMode.Off;
            detailGrid.Location = new Point(4, 4);
            detailGrid.Margin = new Padding(4);
            detailGrid.MultiSelect = false;
            detailGrid.Name = StringTable.GetString290();
            detailGrid.ReadOnly = true;
            detailGrid.RowHeadersVisible = false;
            detailGrid.RowHeadersWidth = 51;
            detailRowsStyle.WrapMode = DataGridViewTriState.True;
            detailGrid.RowsDefaultCellStyle = detailRowsStyle;
            detailGrid.RowTemplate.Height = 55;
            detailGrid.RowTemplate.ReadOnly = true;
            detailGrid.ScrollBars = ScrollBars.None;
            detailGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            detailGrid.ShowCellErrors = false;
            detailGrid.ShowEditingIcon = false;
            detailGrid.ShowRowErrors = false;
            detailGrid.Size = new Size(843, 107);
            detailGrid.TabIndex = 54;
            detailGrid.CellDoubleClick += OnDetailCellDoubleClick;
            detailGrid.CellMouseLeave += OnCellMouseLeave;
            detailGrid.CellMouseMove += OnDetailCellMouseMove;
            detailGrid.ColumnWidthChanged += OnColumnWidthChanged;
            // 
            // detailImageColumn
            // 
            detailImageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            detailImageColumn.DataPropertyName = StringTable.GetString291();
            detailImageColumn.HeaderText = StringTable.GetString291();
            detailImageColumn.MinimumWidth = 6;
            detailImageColumn.Name = StringTable.GetString292();
            detailImageColumn.ReadOnly = true;
            detailImageColumn.Resizable = DataGridViewTriState.True;
            detailImageColumn.Width = 110;
            // 
            // detailStatusColumn
            // 
            detailStatusColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            detailStatusColumn.DataPropertyName = StringTable.GetString293();
            detailStatusStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            detailStatusStyle.NullValue = StringTable.GetString294();
            detailStatusStyle.Padding = new Padding(3);
            detailStatusColumn.DefaultCellStyle = detailStatusStyle;
            detailStatusColumn.HeaderText = StringTable.GetString295();
            detailStatusColumn.MinimumWidth = 6;
            detailStatusColumn.Name = StringTable.GetString296();
            detailStatusColumn.ReadOnly = true;
            detailStatusColumn.Resizable = DataGridViewTriState.True;
            detailStatusColumn.Width = 50;
            // 
            // detailDateColumn
            // 
            detailDateColumn.DataPropertyName = StringTable.GetString297();
            detailDateColumn.HeaderText = StringTable.GetString298();
            detailDateColumn.MinimumWidth = 6;
            detailDateColumn.Name = StringTable.GetString299();
            detailDateColumn.ReadOnly = true;
            detailDateColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            detailDateColumn.Width = 87;
            // 
            // detailTachoDateColumn
            // 
            detailTachoDateColumn.DataPropertyName = StringTable.GetString300();
            detailTachoDateColumn.HeaderText = StringTable.GetString301();
            detailTachoDateColumn.MinimumWidth = 6;
            detailTachoDateColumn.Name = StringTable.GetString302();
            detailTachoDateColumn.ReadOnly = true;
            detailTachoDateColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            detailTachoDateColumn.Width = 70;
            // 
            // detailCodeColumn
            // 
            detailCodeColumn.DataPropertyName = StringTable.GetString303();
            detailCodeColumn.HeaderText = StringTable.GetString304();
            detailCodeColumn.MinimumWidth = 6;
            detailCodeColumn.Name = StringTable.GetString305();
            detailCodeColumn.ReadOnly = true;
            detailCodeColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            detailCodeColumn.Width = 50;
            // 
            // detailPlateColumn
            // 
            detailPlateColumn.DataPropertyName = StringTable.GetString271();
            detailPlateColumn.HeaderText = StringTable.GetString306();
            detailPlateColumn.MinimumWidth = 6;
            detailPlateColumn.Name = StringTable.GetString307();
            detailPlateColumn.ReadOnly = true;
            detailPlateColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            detailPlateColumn.Width = 120;
            // 
            // detailConfirmColumn
            // 
            detailConfirmColumn.DataPropertyName = StringTable.GetString308();
            detailConfirmColumn.HeaderText = StringTable.GetString309();
            detailConfirmColumn.MinimumWidth = 6;
            detailConfirmColumn.Name = StringTable.GetString310();
            detailConfirmColumn.ReadOnly = true;
            detailConfirmColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            detailConfirmColumn.Width = 135;
            // 
            // mainGrid
            // 
            mainGrid.AllowUserToAddRows = false;
            mainGrid.AllowUserToDeleteRows = false;
            mainGrid.AllowUserToResizeRows = false;
            mainGrid.BackgroundColor = Color.Gainsboro;
            mainGrid.BorderStyle = BorderStyle.None;
            mainGrid.CellBorderStyle = DataGridViewCellBorderStyle.None;
            mainGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            mainHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            mainHeaderStyle.BackColor = Color.DimGray;
            mainHeaderStyle.Font = new Font(StringTable.GetString156(), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)238);
            mainHeaderStyle.ForeColor = SystemColors.WindowText;
            mainHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            mainHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            mainHeaderStyle.WrapMode = DataGridViewTriState.True;
            mainGrid.ColumnHeadersDefaultCellStyle = mainHeaderStyle;
            mainGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            mainGrid.Columns.AddRange(new DataGridViewColumn[] { mainImageColumn, mainStatusColumn, mainDateColumn, mainTachoDateColumn, mainCodeColumn, mainPlateColumn, mainConfirmColumn });
            mainCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            mainCellStyle.BackColor = SystemColors.Window;
            mainCellStyle.Font = new Font(StringTable.GetString156(), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)238);
            mainCellStyle.ForeColor = SystemColors.ControlText;
            mainCellStyle.SelectionBackColor = SystemColors.Highlight;
            mainCellStyle.SelectionForeColor = SystemColors.HighlightText;
            mainCellStyle.WrapMode = DataGridViewTriState.True;
            mainGrid.DefaultCellStyle = mainCellStyle;
            mainGrid.Dock = DockStyle.Bottom;
            mainGrid.ImeMode = ImeMode.Off;
            mainGrid.Location = new Point(4, 119);
            mainGrid.Margin = new Padding(4);
            mainGrid.MultiSelect = false;
            mainGrid.Name = StringTable.GetString311();
            mainGrid.ReadOnly = true;
            mainGrid.RowHeadersVisible = false;
            mainGrid.RowHeadersWidth = 51;
            mainGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            mainRowsStyle.WrapMode = DataGridViewTriState.True;
            mainGrid.RowsDefaultCellStyle = mainRowsStyle;
            mainGrid.RowTemplate.Height = 55;
            mainGrid.RowTemplate.ReadOnly = true;
            mainGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            mainGrid.ShowCellErrors = false;
            mainGrid.ShowEditingIcon = false;
            mainGrid.ShowRowErrors = false;
            mainGrid.Size = new Size(843, 556);
            mainGrid.TabIndex = 52;
            mainGrid.CellDoubleClick += OnMainCellDoubleClick;
            mainGrid.CellMouseLeave += OnCellMouseLeave;
            mainGrid.CellMouseMove += OnMainCellMouseMove;
            mainGrid.ColumnWidthChanged += OnColumnWidthChanged;
            mainGrid.RowContextMenuStripNeeded += OnRowContextMenuStripNeeded;
            mainGrid.Scroll += OnMainScroll;
            mainGrid.SelectionChanged += OnMainSelectionChanged;
            mainGrid.KeyDown += OnMainKeyDown;
            // 
            // mainImageColumn
            // 
            mainImageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            mainImageColumn.DataPropertyName = StringTable.GetString291();
            mainImageColumn.HeaderText = StringTable.GetString291();
            mainImageColumn.MinimumWidth = 6;
            mainImageColumn.Name = StringTable.GetString291();
            mainImageColumn.ReadOnly = true;
            mainImageColumn.Resizable = DataGridViewTriState.True;
            mainImageColumn.Width = 110;
            // 
            // mainStatusColumn
            // 
            mainStatusColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            mainStatusColumn.DataPropertyName = StringTable.GetString293();
            mainStatusStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            mainStatusStyle.NullValue = StringTable.GetString294();
            mainStatusStyle.Padding = new Padding(3);
            mainStatusColumn.DefaultCellStyle = mainStatusStyle;
            mainStatusColumn.HeaderText = StringTable.GetString295();
            mainStatusColumn.MinimumWidth = 6;
            mainStatusColumn.Name = StringTable.GetString293();
            mainStatusColumn.ReadOnly = true;
            mainStatusColumn.Resizable = DataGridViewTriState.True;
            mainStatusColumn.Width = 50;
            // 
            // mainDateColumn
            // 
            mainDateColumn.DataPropertyName = StringTable.GetString297();
            mainDateColumn.HeaderText = StringTable.GetString298();
            mainDateColumn.MinimumWidth = 6;
            mainDateColumn.Name = StringTable.GetString297();
            mainDateColumn.ReadOnly = true;
            mainDateColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            mainDateColumn.Width = 87;
            // 
            // mainTachoDateColumn
            // 
            mainTachoDateColumn.DataPropertyName = StringTable.GetString300();
            mainTachoDateColumn.HeaderText = StringTable.GetString301();
            mainTachoDateColumn.MinimumWidth = 6;
            mainTachoDateColumn.Name = StringTable.GetString300();
            mainTachoDateColumn.ReadOnly = true;
            mainTachoDateColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            mainTachoDateColumn.Width = 70;
            // 
            // mainCodeColumn
            // 
            mainCodeColumn.DataPropertyName = StringTable.GetString303();
            mainCodeColumn.HeaderText = StringTable.GetString304();
            mainCodeColumn.MinimumWidth = 6;
            mainCodeColumn.Name = StringTable.GetString303();
            mainCodeColumn.ReadOnly = true;
            mainCodeColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            mainCodeColumn.Width = 50;
            // 
            // mainPlateColumn
            // 
            mainPlateColumn.DataPropertyName = StringTable.GetString271();
            mainPlateColumn.HeaderText = StringTable.GetString306();
            mainPlateColumn.MinimumWidth = 6;
            mainPlateColumn.Name = StringTable.GetString271();
            mainPlateColumn.ReadOnly = true;
            mainPlateColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            mainPlateColumn.Width = 120;
            // 
            // mainConfirmColumn
            // 
            mainConfirmColumn.DataPropertyName = StringTable.GetString308();
            mainConfirmColumn.HeaderText = StringTable.GetString309();
            mainConfirmColumn.MinimumWidth = 6;
            mainConfirmColumn.Name = StringTable.GetString308();
            mainConfirmColumn.ReadOnly = true;
            mainConfirmColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            mainConfirmColumn.Width = 135;
            // 
            // VehicleGridView
            // 
            AutoScaleDimensions = new SizeF(8f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(flowPanel);
            Margin = new Padding(4);
            Name = StringTable.GetString312();
            Size = new Size(843, 556);
            flowPanel.ResumeLayout(false);
            ((ISupportInitialize)detailGrid).EndInit();
            ((ISupportInitialize)mainGrid).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Values match column indexes; OnCellFormatting casts ColumnIndex to this enum and
        /// compares only Name (2) and Date (3).
        /// </summary>
        private enum GridColumn
        {
            Index = 0,
            Photo = 1,
            Name = 2,
            Date = 3,
            Status = 4,
            Number = 5,
            Country = 6,
        }

        /// <summary>
        /// Standard selects the wide column widths and Compact the compact ones in ApplyLayout.
        /// </summary>
        public enum GridLayoutMode
        {
            Standard = 0,
            Compact = 1,
        }
    }
}
