/*
 * Presents a read-only DataGridView whose colours, fonts and sizes come from CfgColor, with
 * custom-painted headers, per-column typed sorting and a right-click menu. Column headers get a
 * gradient, a border, centred text and, on the column last sorted by a header click, an arrow. Row
 * headers get the same gradient, an optional one-based row number and an arrow on selected rows.
 * ChangeSortOrder must run after the columns exist, and its sort types become DSK_CON.Sort
 * comparers on a header click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Dsk4Cfg;
using DSK_CON.Sort;

namespace DSK_CON
{
    public class GARVETIADataGridView : DataGridView
    {
        /// <summary>
        /// Number of selection-mode menu entries, one per DataGridViewSelectionMode value:
        /// CellSelect 0, FullRowSelect 1, FullColumnSelect 2, RowHeaderSelect 3, ColumnHeaderSelect
        /// 4.
        /// </summary>
        static readonly int g_nSelectionCount = 5;

        private IContainer components = null;

        private StringFormat m_headFormat;
        private StringFormat m_colheadFormat;

        /// <summary>
        /// Created once in PrepareSelectModeMenu and reused so the same delegate can be detached
        /// and attached again.
        /// </summary>
        protected EventHandler m_eventSelection;
        /// <summary>
        /// Selection-mode submenu, built lazily once and shared by every context menu the grid
        /// creates.
        /// </summary>
        protected MenuItem m_menuItemSelection;
        private int m_nSortColumn;
        /// <summary>
        /// Sort type per column index, set by ChangeSortOrder; while it is null, header clicks use
        /// the grid's own sorting.
        /// </summary>
        private DskSortType[] m_sortTypes;

        /// <summary>
        /// Extra items appended to every context menu; null until AddMenuItem is first called.
        /// </summary>
        protected List<MenuItem> m_userMenu;

        /// <summary>
        /// When false, right clicks on cells open no menu, though GetCellMenu still builds one when
        /// called directly.
        /// </summary>
        private bool m_bAutoCellPopMenu = true;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
        }

        #endregion

        public GARVETIADataGridView()
        {
            AppInitializeComponentDefault();
            InitValues();
        }

        public GARVETIADataGridView(IContainer container)
        {
            // Registering with the container lets it dispose this grid along with its other
            // components.
            container.Add(this);
            AppInitializeComponentDefault();
            InitValues();
        }

        private void AppInitializeComponentDefault()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToResizeRows = false;

            this.BackgroundColor = Color.White;
            this.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

            DataGridViewCellStyle sty = new DataGridViewCellStyle();
            sty.Alignment = DataGridViewContentAlignment.MiddleLeft;
            sty.BackColor = CfgColor.RowBackColor;
            sty.Font = CfgColor.GetNormalFont();
            sty.ForeColor = SystemColors.ControlText;
            sty.SelectionBackColor = SystemColors.Highlight;
            sty.SelectionForeColor = SystemColors.HighlightText;
            sty.WrapMode = DataGridViewTriState.False;
            this.DefaultCellStyle = sty;

            // Without this the header cell styles would be replaced by the visual-style theme.
            this.EnableHeadersVisualStyles = false;
            this.GridColor = CfgColor.GridColor;

            this.ReadOnly = true;

            this.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.RowHeadersWidth = CfgColor.RowHeaderWidth;

            this.RowTemplate.Height = CfgColor.RowHeight;

            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        private void DskDataGridView_Sorted(object sender, EventArgs e)
        {
            // Leaves the glyph on the sorted column only, so at most one header shows a direction.
            if (this.SortedColumn != null)
            {
                DataGridViewColumn col = this.SortedColumn;
                foreach (DataGridViewColumn c in this.Columns)
                {
                    if (c != col)
                    {
                        c.HeaderCell.SortGlyphDirection = SortOrder.None;
                    }
                }
            }
        }

        public Boolean AutoCellPopMenu
        {
            get { return m_bAutoCellPopMenu; }
            set { m_bAutoCellPopMenu = value; }
        }

        public int SortColumnIndex
        {
            get { return m_nSortColumn; }
            set { m_nSortColumn = value; }
        }

        #region ***** 功能函数 *****

        private void InitValues()
        {
            // -2 matches no column and not the -1 of the top-left header cell, so no header shows
            // a sort arrow until a sort happens.
            m_nSortColumn = -2;

            BorderStyle = BorderStyle.None;

            m_headFormat = new StringFormat();
            m_headFormat.LineAlignment = StringAlignment.Center;
            m_headFormat.Alignment = StringAlignment.Center;

            m_colheadFormat = new StringFormat();
            m_colheadFormat.LineAlignment = StringAlignment.Center;
            // Row numbers are right-aligned and vertically centred in the row header.
            m_colheadFormat.Alignment = StringAlignment.Far;

            Sorted += new EventHandler(DskDataGridView_Sorted);
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            // RowIndex -1 is the column header row, including the top-left cell at ColumnIndex -1.
            // Handled stops the grid's default header painting.
            if (e.RowIndex == -1)
            {
                e.Handled = true;
                Rectangle rcb = e.CellBounds;
                // Shifted up and left one pixel for the gradient and border; the text rectangle is
                // shifted back below.
                rcb.Offset(-1, -1);
                Brush bsh = CfgColor.NewLinearGradientBrush(rcb);
                e.Graphics.FillRectangle(bsh, rcb);
                Pen pen = new Pen(CfgColor.GridHeaderColor);
                e.Graphics.DrawRectangle(pen, rcb);
                bsh.Dispose();
                pen.Dispose();

                SolidBrush sbsh = new SolidBrush(this.ForeColor);
                rcb.Offset(1, 1);
                if (SortColumnIndex == e.ColumnIndex)
                {
                    // The arrow is a square two thirds of the header height. With a 24-pixel
                    // header it is 16 by 16, starts 8 pixels down, and the text moves 16 pixels
                    // right.
                    int nArrowHeight = rcb.Height * 2 / 3;
                    Rectangle rcShow = new Rectangle(rcb.X, rcb.Y + nArrowHeight / 2, nArrowHeight, nArrowHeight);
                    rcb.X += nArrowHeight;
                    rcb.Width -= nArrowHeight;
                    // Ascending draws the down arrow, and any other direction draws the up arrow.
                    if (this.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection == SortOrder.Ascending)
                    {
                        GDIPlus.DrawArrowDown(e.Graphics, rcShow, sbsh);
                    }
                    else
                    {
                        GDIPlus.DrawArrowUp(e.Graphics, rcShow, sbsh);
                    }
                }
                if (e.Value != null)
                {
                    e.Graphics.DrawString(e.Value.ToString(), Font, sbsh, rcb, m_headFormat);
                }
                sbsh.Dispose();
                return;
            }

            // Row header cells return here without raising CellPainting; the grid paints them by
            // default and OnRowPostPaint then paints over them.
            if (e.ColumnIndex == -1)
            {
                return;
            }

            base.OnCellPainting(e);
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            if (e.RowIndex >= 0)
            {
                Rectangle rc = e.RowBounds;
                // Covers just the row header, moved up and left one pixel like the column headers.
                rc.Width = this.RowHeadersWidth;
                rc.Offset(0, -1);
                rc.X -= 1;
                Brush bsh = CfgColor.NewLinearGradientBrush(rc);
                e.Graphics.FillRectangle(bsh, rc);
                Pen pen = new Pen(CfgColor.GridHeaderColor);
                e.Graphics.DrawRectangle(pen, rc);
                bsh.Dispose();
                pen.Dispose();

                SolidBrush sbsh = new SolidBrush(this.ForeColor);
                if (CfgColor.RowHeaderRowID)
                {
                    // Row numbers shown are one-based: row index 0 is labelled 1.
                    e.Graphics.DrawString(string.Format("{0}", e.RowIndex + 1), Font, sbsh, rc, m_colheadFormat);
                }
                if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                {
                    // The arrow box is as tall as the font, centred in the row, half as wide and 2
                    // pixels in. With a 22-pixel row and a 12-pixel font it starts 5 pixels down
                    // and is 6 wide.
                    rc.Y = rc.Y + (rc.Height - Font.Height) / 2;
                    rc.Height = Font.Height;
                    rc.Width = Font.Height / 2;
                    rc.X += 2;

                    GDIPlus.DrawArrowRright(e.Graphics, rc, sbsh);
                }
                sbsh.Dispose();
            }
        }

        //自定义的改变布局
        public void DskChangeStyle()
        {
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            DataGridViewCellStyle sty = new DataGridViewCellStyle();
            sty.BackColor = CfgColor.AlterRowBackColor;
            AlternatingRowsDefaultCellStyle = sty;
            // Makes the column header row as tall as a data row.
            ColumnHeadersHeight = CfgColor.RowHeight;
        }

        /// <summary>
        /// Keeps one sort type per column by index; those columns are then sorted by a left click
        /// on their header, through the comparers of DSK_CON.Sort.
        /// </summary>
        public void ChangeSortOrder(DSK_CON.Sort.DskSortType[] types)
        {
            m_sortTypes = types;
            for (int i = 0; i < types.Length && i < Columns.Count; i++)
            {
                // Programmatic mode stops the grid from sorting on a header click by itself. Only
                // the first min(types, columns) columns are switched, and columns added later keep
                // their mode.
                Columns[i].SortMode = DataGridViewColumnSortMode.Programmatic;
            }
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            // Columns past the end of the array keep the grid's own sorting.
            if (m_sortTypes == null || e.Button != MouseButtons.Left || e.ColumnIndex >= m_sortTypes.Length)
            {
                return;
            }
            DataGridViewColumn col = Columns[e.ColumnIndex];
            // Ascending first, the other way on the next click of the same column.
            SortOrder order = SortOrder.Ascending;
            // A third click returns to ascending because the glyph then reads descending; a
            // different column always starts at ascending.
            if (SortColumnIndex == e.ColumnIndex && col.HeaderCell.SortGlyphDirection == SortOrder.Ascending)
            {
                order = SortOrder.Descending;
            }
            System.Collections.IComparer comparer;
            // Any sort type without its own case compares the cell text.
            switch (m_sortTypes[e.ColumnIndex])
            {
                case DskSortType.Sort_Int16:
                    comparer = new DataGridRowComparerInt16(order, e.ColumnIndex);
                    break;
                case DskSortType.Sort_Int:
                    comparer = new DataGridRowComparerInt(order, e.ColumnIndex);
                    break;
                case DskSortType.Sort_Double:
                    comparer = new DataGridRowComparerDouble(order, e.ColumnIndex);
                    break;
                default:
                    comparer = new DataGridRowComparer(order, e.ColumnIndex);
                    break;
            }
            // Sort with a comparer hands it DataGridViewRow objects, which is why every comparer
            // casts to that type.
            Sort(comparer);
            SortColumnIndex = e.ColumnIndex;
            col.HeaderCell.SortGlyphDirection = order;
        }

        #endregion
        #region ***** 右键菜单 *****


        protected void OnCopy(object sender, EventArgs e)
        {
            // Copies the selected cells in the formats GetClipboardContent builds.
            Clipboard.SetDataObject(this.GetClipboardContent());
        }

        //改变选择模式
        protected void OnSelectionModeChange(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            // Tag holds the menu index set in CreateMenuSelectSubItem, which equals the enum
            // value.
            DataGridViewSelectionMode mode = (DataGridViewSelectionMode)mi.Tag;
            // Column selection is refused while a column sorts automatically, so such columns
            // are switched to programmatic sorting first.
            if (mode == DataGridViewSelectionMode.FullColumnSelect || mode == DataGridViewSelectionMode.ColumnHeaderSelect)
            {
                foreach (DataGridViewColumn col in Columns)
                {
                    if (col.SortMode == DataGridViewColumnSortMode.Automatic)
                    {
                        col.SortMode = DataGridViewColumnSortMode.Programmatic;
                    }
                }
            }
            this.SelectionMode = mode;
        }

        //冻结
        protected void OnForzen(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            // Tag holds the column index; each click flips that column's Frozen flag.
            this.Columns[(int)mi.Tag].Frozen = (this.Columns[(int)mi.Tag].Frozen == false);
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            // Each right click builds a new menu and shows it at the cursor, converted to the
            // grid's client coordinates.
            if (this.AutoCellPopMenu && (e.Button & MouseButtons.Right) != 0)
            {
                ContextMenu cm = this.GetCellMenu(e.RowIndex, e.ColumnIndex);
                cm.Show(this, this.PointToClient(Cursor.Position));
            }
        }

        public ContextMenu GetCellMenu(int nRowIndex, int nColIndex)
        {
            ContextMenu cm = new ContextMenu();

            // The freeze item appears only on column header cells, and its check mark mirrors the
            // column's current Frozen state.
            if (nRowIndex == -1 && nColIndex >= 0 && nColIndex < this.Columns.Count)
            {
                MenuItem miForzen = new MenuItem(Titles.Forzen, new EventHandler(OnForzen));
                miForzen.Tag = nColIndex;
                miForzen.Checked = this.Columns[nColIndex].Frozen;
                cm.MenuItems.Add(miForzen);
            }

            MenuItem miCopy = new MenuItem(Titles.Copy, new EventHandler(OnCopy));
            // Copy is greyed out when nothing is selected.
            if (this.SelectedCells.Count == 0)
            {
                miCopy.Enabled = false;
            }
            cm.MenuItems.Add(miCopy);
            // The submenu instance is reused, so its checks and handlers are refreshed before it
            // is added.
            PrepareSelectModeMenu();
            cm.MenuItems.Add(m_menuItemSelection);

            if (m_userMenu != null)
            {
                foreach (MenuItem mi in m_userMenu)
                {
                    // User items follow the built-in items in the order they were added.
                    cm.MenuItems.Add(mi);
                }
            }

            return cm;
        }

        protected void PrepareSelectModeMenu()
        {
            CreateMenuSelectSubItem();
            if (this.m_eventSelection == null)
            {
                m_eventSelection = new EventHandler(OnSelectionModeChange);
            }

            // The submenu is reused, so the handler is detached before it is attached again and
            // each item keeps a single subscription.
            for (int i = 0; i < g_nSelectionCount; i++)
            {
                m_menuItemSelection.MenuItems[i].Click -= m_eventSelection;
                m_menuItemSelection.MenuItems[i].Click += m_eventSelection;
                m_menuItemSelection.MenuItems[i].Checked = false;
            }
            // The current mode's value doubles as the submenu index; for example, FullRowSelect
            // (1) checks the second item.
            m_menuItemSelection.MenuItems[(int)this.SelectionMode].Checked = true;
        }

        protected void CreateMenuSelectSubItem()
        {
            // Built only once; later calls keep the existing submenu and its items.
            if (m_menuItemSelection != null)
            {
                return;
            }
            m_menuItemSelection = new MenuItem(Titles.SelectMode);
            MenuItem[] items = new MenuItem[g_nSelectionCount];
            // The order must follow the enum values, because the index is stored as Tag and cast
            // back to the selection mode.
            string[] names = new string[] { Titles.CellSelect,
                Titles.FullRowSelect, Titles.FullColumnSelect, Titles.RowHeaderSelect, Titles.ColumnHeaderSelect };
            int i;
            for (i = 0; i < g_nSelectionCount; i++)
            {
                items[i] = new MenuItem(names[i]);
                items[i].Tag = i;
            }
            m_menuItemSelection.MenuItems.AddRange(items);
        }

        public Boolean RemoveMenuItem(MenuItem item)
        {
            // Returns false when no item was ever added or this item is not in the list.
            if (m_userMenu == null)
            {
                return false;
            }
            return m_userMenu.Remove(item);
        }

        public void AddMenuItem(MenuItem item)
        {
            if (m_userMenu == null)
            {
                // The list is created on first use, and added items are not checked for
                // duplicates.
                m_userMenu = new List<MenuItem>();
            }
            m_userMenu.Add(item);
        }



        #endregion
    }
}
