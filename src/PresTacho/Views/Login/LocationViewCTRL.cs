/*
 * A user control that shows the saved DSRC locations in a read-only DataGridView where only one
 * whole row can be selected at a time. Callers pass the array to SetItems and then call
 * ShowValues, because SetItems alone does not touch the grid. Double-clicking a data row raises
 * OnItemDoubleClick. Both the Delete key and the context menu item raise OnDelete_Click, but the
 * control removes nothing itself. Handlers read SelectedRowIndex or SelectedItem to learn which
 * row was chosen. A right-click first selects the row under the pointer, so the menu acts on that
 * row.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PresTacho.Views.Login.Models;
using PresTacho.Properties;

namespace PresTacho.Views.Login
{
    /// <summary>
    /// Columns of the saved servers table (the order of <see cref="DSRCLocation.ToObjectArray"/>).
    /// </summary>
    public static class LocationView
    {
        public enum Table
        {
            /// <summary>
            /// These values can index the array from SelectedItem, which lists cells in column
            /// order; for example, (int)Table.Port is 2, which is the third cell.
            /// </summary>
            Konum = 0,
            IP = 1,
            Port = 2
        }
    }

    /// <summary>
    /// Table of the saved DSRC servers: double-click loads one, the context menu or the Delete key removes it.
    /// </summary>
    public class LocationViewCTRL : UserControl
    {
        private readonly DataGridView grid;
        /// <summary>
        /// This starts as an empty array, so calling ShowValues before SetItems shows no rows
        /// instead of failing.
        /// </summary>
        private DSRCLocation[] items = new DSRCLocation[0];
        private Color mainGrid;
        private Color helperColor;
        /// <summary>
        /// This is an upper limit in pixels, applied after ShowValues sizes the columns to their
        /// content.
        /// </summary>
        private int maxColumnWidth = 200;

        /// <summary>
        /// The sender is this control and the arguments are the grid's cell event arguments;
        /// double-clicks on the header row (RowIndex -1) are ignored.
        /// </summary>
        public event EventHandler OnItemDoubleClick;

        /// <summary>
        /// This is raised with the menu's EventArgs or with KeyEventArgs, depending on the source,
        /// and it also fires when no row is selected, in which case SelectedRowIndex is -1.
        /// </summary>
        public event EventHandler OnDelete_Click;

        public LocationViewCTRL()
        {
            grid = new DataGridView()
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                MultiSelect = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None,
            };
            // Sorting is turned off so that rows stay in the order of the items; grid row indexes
            // then match indexes into GetItems.
            foreach (string header in DSRCLocation.ViewColumns)
            {
                grid.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = header, SortMode = DataGridViewColumnSortMode.NotSortable });
            }
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(PresTacho.LanGen.Strings.ViewMenuDelete, Resources.IKONA_menu_rozwijane_kosz, (s, e) => OnDelete_Click?.Invoke(this, e));
            grid.ContextMenuStrip = menu;
            // Without this, a right-click would open the menu but keep the old selection, and the
            // delete would act on the previously selected row.
            grid.CellMouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
                {
                    grid.ClearSelection();
                    grid.Rows[e.RowIndex].Selected = true;
                }
            };
            grid.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex >= 0)
                {
                    OnItemDoubleClick?.Invoke(this, e);
                }
            };
            grid.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Delete)
                {
                    OnDelete_Click?.Invoke(this, e);
                }
            };
            Controls.Add(grid);
        }

        /// <summary>
        /// Background of the table (an empty colour keeps the default).
        /// </summary>
        public Color MainGrid
        {
            get { return mainGrid; }
            set
            {
                mainGrid = value;
                if (!value.IsEmpty)
                {
                    grid.BackgroundColor = value;
                }
            }
        }

        /// <summary>
        /// Colour of the grid lines and column headers.
        /// </summary>
        public Color HelperColor
        {
            get { return helperColor; }
            set
            {
                helperColor = value;
                if (!value.IsEmpty)
                {
                    grid.GridColor = value;
                    grid.EnableHeadersVisualStyles = false;
                    grid.ColumnHeadersDefaultCellStyle.BackColor = value;
                }
            }
        }

        public int MaxColumnWidth
        {
            get { return maxColumnWidth; }
            set { maxColumnWidth = value; }
        }

        public void SetItems(DSRCLocation[] locations)
        {
            // A null argument becomes an empty array; the grid changes only at the next
            // ShowValues.
            items = locations ?? new DSRCLocation[0];
        }

        public DSRCLocation[] GetItems()
        {
            // This returns the stored array itself, so element changes made by the caller appear
            // after the next ShowValues.
            return items;
        }

        public void ShowValues()
        {
            // Rows are rebuilt from scratch, one for each item, in array order.
            grid.Rows.Clear();
            foreach (DSRCLocation location in items)
            {
                grid.Rows.Add(location.ToObjectArray());
            }
            grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            foreach (DataGridViewColumn column in grid.Columns)
            {
                // For example, a column whose content needs 320 px becomes 200 px at the default
                // limit, while a column needing 90 px stays at 90 px.
                column.Width = Math.Min(column.Width, maxColumnWidth);
            }
            // After a refresh no row is selected, so SelectedRowIndex gives -1 until the user
            // picks a row.
            grid.ClearSelection();
        }

        public int SelectedRowIndex
        {
            // MultiSelect is off, so at most one row can be selected, and its index equals its
            // position in GetItems.
            get { return grid.SelectedRows.Count > 0 ? grid.SelectedRows[0].Index : -1; }
        }

        /// <summary>
        /// Name, address and port of the selected row as text, or null when no row is selected.
        /// </summary>
        public string[] SelectedItem
        {
            get
            {
                if (grid.SelectedRows.Count == 0)
                {
                    return null;
                }
                // Convert.ToString turns a null cell value into an empty string, so missing cells
                // give "" rather than null.
                return grid.SelectedRows[0].Cells.Cast<DataGridViewCell>().Select(cell => Convert.ToString(cell.Value)).ToArray();
            }
        }
    }
}
