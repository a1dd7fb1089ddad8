/*
 * Tests GARVETIADataGridView and its row comparers. The painting test covers the skinned headers,
 * the row header numbers and arrows, and the alternating row colour. The cell menu tests cover
 * Freeze, Copy, the selection mode submenu and user-added items. The sorting test checks
 * header-click sorting by a per-column sort type. Painting checks sample pixels of the shown grid
 * against expected colours within a tolerance. Menu checks find entries by their Titles text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dsk4Cfg;
using DSK_CON.Sort;
using Xunit;

namespace DSK_CON.Tests
{
    public class GridTests
    {
        private static GARVETIADataGridView NewGrid()
        {
            GARVETIADataGridView gv = new GARVETIADataGridView();
            // Wide enough to show all three columns; GetCellDisplayRectangle returns an empty
            // rectangle for a column that is not displayed.
            gv.SetBounds(0, 0, 450, 200);
            gv.Columns.Add("name", "Name");
            gv.Columns.Add("qty", "Qty");
            gv.Columns.Add("note", "Note");
            // Every column starts out of order: names pear, apple, fig; quantities 9, 10, 2, which
            // order differently as text and as numbers; notes b, c, a.
            gv.Rows.Add("pear", "9", "b");
            gv.Rows.Add("apple", "10", "c");
            gv.Rows.Add("fig", "2", "a");
            return gv;
        }

        private static bool Dark(Color c)
        {
            // Counts a pixel as ink only when all three channels are below 90, so anti-aliased
            // grey edges are not counted.
            return c.R < 90 && c.G < 90 && c.B < 90;
        }

        [Fact]
        public void HeadersAndRowHeadersArePaintedWithTheSkin()
        {
            GARVETIADataGridView gv = NewGrid();
            gv.DskChangeStyle();
            using (Form form = Ui.Show(gv))
            {
                gv.ClearSelection();
                gv.Rows[2].Selected = true;
                Bitmap bmp = Ui.Capture(gv);
                Rectangle rcHead = gv.GetCellDisplayRectangle(2, -1, false);
                // The header's top is near white and its bottom near the gradient's lower colour,
                // sampled 5 pixels in to stay clear of the divider line.
                Ui.AssertNear(Color.White, bmp.GetPixel(rcHead.X + 5, rcHead.Y + 1), 20);
                Ui.AssertNear(Color.FromArgb(196, 221, 252), bmp.GetPixel(rcHead.X + 5, rcHead.Bottom - 3), 20);
                // Any dark pixel in the header shows that the caption text was drawn.
                Assert.True(Ui.Any(bmp, rcHead, Dark));

                Rectangle rcRow = gv.GetRowDisplayRectangle(0, false);
                // The right half of the row header holds the row number.
                Rectangle rcNumber = new Rectangle(gv.RowHeadersWidth / 2, rcRow.Y + 2, gv.RowHeadersWidth / 2 - 2, rcRow.Height - 4);
                Assert.True(Ui.Any(bmp, rcNumber, Dark));
                Rectangle rcArrow = new Rectangle(2, rcRow.Y + 2, 8, rcRow.Height - 4);
                // The left strip of a row header shows an arrow only on the selected row: none on
                // row 0, one on row 2, which was selected above.
                Assert.False(Ui.Any(bmp, rcArrow, Dark));
                rcArrow.Y = gv.GetRowDisplayRectangle(2, false).Y + 2;
                Assert.True(Ui.Any(bmp, rcArrow, Dark));

                Rectangle rcOdd = gv.GetCellDisplayRectangle(2, 1, false);
                // Row 1 is the second row and gets the alternate background; it is sampled near
                // the cell's right edge, away from the text.
                Ui.AssertNear(CfgColor.AlterRowBackColor, bmp.GetPixel(rcOdd.Right - 5, rcOdd.Y + 5), 2);
                Assert.Equal(DataGridViewSelectionMode.FullRowSelect, gv.SelectionMode);
                // The skin sets the column header height to its own row height value.
                Assert.Equal(CfgColor.RowHeight, gv.ColumnHeadersHeight);
            }
        }

        private static MenuItem Find(Menu menu, string strText)
        {
            foreach (MenuItem mi in menu.MenuItems)
            {
                if (mi.Text == strText)
                {
                    return mi;
                }
            }
            return null;
        }

        [Fact]
        public void CellMenuFreezesCopiesAndChangesTheSelectionMode()
        {
            GARVETIADataGridView gv = NewGrid();
            using (Form form = Ui.Show(gv))
            {
                // Row -1 is the column header. Freeze is offered there, and clicking it freezes
                // column 1.
                Find(gv.GetCellMenu(-1, 1), Titles.Forzen).PerformClick();
                Assert.True(gv.Columns[1].Frozen);
                // A new menu reflects the current state: Freeze is checked while the column is
                // frozen, and clicking it again unfreezes it.
                MenuItem miFreeze = Find(gv.GetCellMenu(-1, 1), Titles.Forzen);
                Assert.True(miFreeze.Checked);
                miFreeze.PerformClick();
                Assert.False(gv.Columns[1].Frozen);
                // Freeze appears only on column headers, not on a data cell (row 0) or on the
                // corner cell (-1, -1).
                Assert.Null(Find(gv.GetCellMenu(0, 1), Titles.Forzen));
                Assert.Null(Find(gv.GetCellMenu(-1, -1), Titles.Forzen));

                MenuItem miMode = Find(gv.GetCellMenu(0, 0), Titles.SelectMode);
                // The modes sit in a submenu under Selection mode. Choosing one sets
                // SelectionMode, and only the current mode is checked afterwards.
                Find(miMode, Titles.RowHeaderSelect).PerformClick();
                Assert.Equal(DataGridViewSelectionMode.RowHeaderSelect, gv.SelectionMode);
                miMode = Find(gv.GetCellMenu(0, 0), Titles.SelectMode);
                Assert.True(Find(miMode, Titles.RowHeaderSelect).Checked);
                Assert.False(Find(miMode, Titles.CellSelect).Checked);
                Find(miMode, Titles.FullColumnSelect).PerformClick();
                Assert.Equal(DataGridViewSelectionMode.FullColumnSelect, gv.SelectionMode);

                gv.ClearSelection();
                // Copy is disabled while nothing is selected. Once the "apple" cell is selected,
                // Copy puts its text on the clipboard.
                Assert.False(Find(gv.GetCellMenu(0, 0), Titles.Copy).Enabled);
                gv.Rows[1].Cells[0].Selected = true;
                Find(gv.GetCellMenu(0, 0), Titles.Copy).PerformClick();
                Assert.Contains("apple", Clipboard.GetText());
            }
        }

        [Fact]
        public void UserMenuItemsAreAddedAfterTheOwnAndRemoved()
        {
            GARVETIADataGridView gv = new GARVETIADataGridView();
            MenuItem mine = new MenuItem("Export");
            // Removing an item that was never added returns false.
            Assert.False(gv.RemoveMenuItem(mine));
            gv.AddMenuItem(mine);
            ContextMenu cm = gv.GetCellMenu(0, 0);
            // User items are appended after the grid's own entries, so the added one comes last.
            Assert.Same(mine, cm.MenuItems[cm.MenuItems.Count - 1]);
            Assert.True(gv.RemoveMenuItem(mine));
            // A second removal returns false, and the item no longer appears in new menus.
            Assert.False(gv.RemoveMenuItem(mine));
            Assert.Null(Find(gv.GetCellMenu(0, 0), "Export"));
        }

        private static string[] Column(DataGridView gv, int nColumn)
        {
            string[] values = new string[gv.Rows.Count];
            for (int i = 0; i < values.Length; i++)
            {
                // Convert.ToString turns a null cell value into an empty string.
                values[i] = Convert.ToString(gv.Rows[i].Cells[nColumn].Value);
            }
            return values;
        }

        [Fact]
        public void AHeaderClickSortsByTheColumnsTypeThenReversesAndShowsTheArrow()
        {
            GARVETIADataGridView gv = NewGrid();
            // Column 0 sorts as strings and column 1 as integers; column 2 has no entry in the
            // array.
            gv.ChangeSortOrder(new[] { DskSortType.Sort_String, DskSortType.Sort_Int });
            using (Form form = Ui.Show(gv))
            {
                Rectangle rcHead = gv.GetCellDisplayRectangle(1, -1, false);
                // The sort arrow sits at the header's left edge and is two thirds of the header
                // height wide.
                Rectangle rcArrow = new Rectangle(rcHead.X + 1, rcHead.Y + 2, rcHead.Height * 2 / 3, rcHead.Height - 4);
                Assert.False(Ui.Any(Ui.Capture(gv), rcArrow, Dark));

                Ui.Click(gv, new Point(rcHead.X + rcHead.Width / 2, rcHead.Y + rcHead.Height / 2));
                // As integers the order is 2, 9, 10; as text "10" would come first, since '1' is
                // less than '2'.
                Assert.Equal(new[] { "2", "9", "10" }, Column(gv, 1));
                Assert.Equal(1, gv.SortColumnIndex);
                Assert.Equal(SortOrder.Ascending, gv.Columns[1].HeaderCell.SortGlyphDirection);
                Assert.True(Ui.Any(Ui.Capture(gv), rcArrow, Dark));

                // A second click on the same header reverses the order and flips the glyph to
                // Descending.
                Ui.Click(gv, new Point(rcHead.X + rcHead.Width / 2, rcHead.Y + rcHead.Height / 2));
                Assert.Equal(new[] { "10", "9", "2" }, Column(gv, 1));
                Assert.Equal(SortOrder.Descending, gv.Columns[1].HeaderCell.SortGlyphDirection);

                rcHead = gv.GetCellDisplayRectangle(0, -1, false);
                // Clicking another header moves SortColumnIndex to that column and starts again
                // ascending.
                Ui.Click(gv, new Point(rcHead.X + rcHead.Width / 2, rcHead.Y + rcHead.Height / 2));
                Assert.Equal(new[] { "apple", "fig", "pear" }, Column(gv, 0));
                Assert.Equal(0, gv.SortColumnIndex);

                // Column 2 has no sort type, so it keeps Automatic mode. A click still sorts it,
                // and SortedColumn points at it.
                Assert.Equal(DataGridViewColumnSortMode.Automatic, gv.Columns[2].SortMode);
                rcHead = gv.GetCellDisplayRectangle(2, -1, false);
                Ui.Click(gv, new Point(rcHead.X + rcHead.Width / 2, rcHead.Y + rcHead.Height / 2));
                Assert.Equal(new[] { "a", "b", "c" }, Column(gv, 2));
                Assert.Same(gv.Columns[2], gv.SortedColumn);
            }
        }

        [Fact]
        public void ComparersBreakTiesByTheFirstColumnPutNullsFirstAndReverse()
        {
            DataGridView gv = new DataGridView();
            gv.Columns.Add("id", "Id");
            gv.Columns.Add("value", "Value");
            gv.Rows.Add("b", "x");
            gv.Rows.Add("a", "x");
            gv.Rows.Add("c", null);
            gv.Rows.Add("d", "10.5");
            gv.Rows.Add("e", "9");
            // Rows b and a share the value "x", empty holds null, ten holds "10.5" and nine holds
            // "9".
            DataGridViewRow b = gv.Rows[0], a = gv.Rows[1], empty = gv.Rows[2], ten = gv.Rows[3], nine = gv.Rows[4];

            // Equal values in column 1 are ordered by column 0, so "b" comes after "a".
            Assert.True(new DataGridRowComparer(SortOrder.Ascending, 1).Compare(b, a) > 0);
            // Ascending, a null value comes before any other value.
            Assert.True(new DataGridRowComparer(SortOrder.Ascending, 1).Compare(empty, a) < 0);
            Assert.True(new DataGridRowComparer(SortOrder.Ascending, 1).Compare(ten, empty) > 0);
            // This comparer compares text, so "10.5" comes before "9" because '1' is less than
            // '9'.
            Assert.True(new DataGridRowComparer(SortOrder.Ascending, 1).Compare(ten, nine) < 0);
            // Descending negates every result, including the first-column tie break.
            Assert.True(new DataGridRowComparer(SortOrder.Descending, 1).Compare(b, a) < 0);

            // The Double comparer compares numbers, so 10.5 comes after 9.
            Assert.True(new DataGridRowComparerDouble(SortOrder.Ascending, 1).Compare(ten, nine) > 0);
            Assert.True(new DataGridRowComparerDouble(SortOrder.Descending, 1).Compare(ten, nine) < 0);
        }
    }
}
