/*
 * Tests the owner-drawn list boxes. DskListBox paints its selected item orange with a dark frame
 * at any item height. DetailListBox shows a bold title over grey detail text and frames the
 * selected row. DskListBoxVariable lets each item supply its own height, drawing, hot state and
 * click handling. Each test finds items with GetItemRectangle and judges them by the pixel colour
 * at chosen points.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dsk4Cfg;
using Xunit;

namespace DSK_CON.Tests
{
    public class ListBoxTests
    {
        /// <summary>
        /// Colour expected at the vertical middle of a selected DskListBox item.
        /// </summary>
        private static readonly Color Orange = Color.FromArgb(228, 138, 0);

        private static Point Middle(Rectangle rc)
        {
            return new Point(rc.X + rc.Width / 2, rc.Y + rc.Height / 2);
        }

        [Fact]
        public void SelectedItemGetsTheOrangeGradientAndFrameAtAnyItemHeight()
        {
            DskListBox lb = new DskListBox();
            lb.SetBounds(0, 0, 150, 200);
            lb.Items.AddRange(new object[] { "one", "two", "three" });
            using (Form form = Ui.Show(lb))
            {
                lb.SelectedIndex = 1;
                Rectangle rc = lb.GetItemRectangle(1);
                Bitmap bmp = Ui.Capture(lb);
                // The middle of the selected item is orange and its top row nearly white. Its left
                // edge is black from the frame.
                Ui.AssertNear(Orange, bmp.GetPixel(rc.Right - 5, rc.Y + rc.Height / 2));
                Ui.AssertNear(Color.White, bmp.GetPixel(rc.Right - 5, rc.Y + 1), 40);
                Ui.AssertNear(Color.Black, bmp.GetPixel(rc.X, rc.Y + rc.Height / 2));
                // 15 pixels into the next, unselected item the background stays white.
                Ui.AssertNear(Color.White, bmp.GetPixel(rc.Right - 5, lb.GetItemRectangle(2).Y + 15));

                // After SetItemHeight(44), items report that height and orange still appears at
                // the middle, so the selection drawing scales with the item.
                lb.SetItemHeight(44);
                rc = lb.GetItemRectangle(1);
                Assert.Equal(44, rc.Height);
                bmp = Ui.Capture(lb);
                Ui.AssertNear(Orange, bmp.GetPixel(rc.Right - 5, rc.Y + rc.Height / 2));
            }
        }

        [Fact]
        public void DetailItemsShowABoldTitleOverGreyTextAndTheSelectedRowIsFramed()
        {
            DetailListBox lb = new DetailListBox();
            lb.SetBounds(0, 0, 250, 200);
            lb.Items.Add(new DetailListItem { strName = "Title", strDetailTip = "detail text" });
            lb.Items.Add(new DetailListItem { strName = "Other", strDetailTip = "more text" });
            using (Form form = Ui.Show(lb))
            {
                lb.SelectedIndex = 0;
                Bitmap bmp = Ui.Capture(lb);
                Rectangle rc = lb.GetItemRectangle(0);
                // The selected detail row is filled with SelectTabColor and framed in
                // ControlBorderColor on its right and bottom edges.
                Ui.AssertNear(CfgColor.SelectTabColor, bmp.GetPixel(rc.Right - 10, rc.Y + 10), 4);
                Ui.AssertNear(CfgColor.ControlBorderColor, bmp.GetPixel(rc.Right - 1, rc.Y + 10), 4);
                Ui.AssertNear(CfgColor.ControlBorderColor, bmp.GetPixel(rc.X + 100, rc.Bottom - 1), 4);

                Rectangle rcOther = lb.GetItemRectangle(1);
                // An unselected row is white and has only a light grey separator line at its
                // bottom.
                Ui.AssertNear(Color.White, bmp.GetPixel(rcOther.Right - 10, rcOther.Y + 10), 4);
                Ui.AssertNear(Color.LightGray, bmp.GetPixel(rcOther.X + 100, rcOther.Bottom - 1), 4);
                Rectangle rcTitle = new Rectangle(rcOther.X, rcOther.Y, 100, 28);
                // The title sits in the top 28 pixels in near-black ink.
                Assert.True(Ui.Any(bmp, rcTitle, c => c.R < 40 && c.G < 40 && c.B < 40));
                Rectangle rcDetail = new Rectangle(rcOther.X, rcOther.Y + 30, 100, 30);
                // The detail line below it, from 30 pixels down, has LightSlateGray pixels and
                // none as dark as the title.
                Assert.True(Ui.Any(bmp, rcDetail, c => Ui.Near(Color.LightSlateGray, c, 10)));
                Assert.False(Ui.Any(bmp, rcDetail, c => c.R < 40 && c.G < 40 && c.B < 40));
            }
        }

        /// <summary>
        /// Overrides the three item hooks: a fixed height of 30, a green fill, and recording what a
        /// click passes in.
        /// </summary>
        private class TallItem : DskListBoxVariableItem
        {
            /// <summary>
            /// -1 means no click has reached this item yet.
            /// </summary>
            public int nClicked = -1;
            public object clickedBy;

            public override int GetHeight()
            {
                return 30;
            }

            public override bool DrawItem(DrawItemEventArgs e)
            {
                e.Graphics.FillRectangle(Brushes.Green, e.Bounds);
                return true;
            }

            public override bool DoClickEvent(object param1, int param2)
            {
                clickedBy = param1;
                nClicked = param2;
                return true;
            }
        }

        [Fact]
        public void VariableItemsSetTheirHeightDrawingAndHotState()
        {
            DskListBoxVariable lb = new DskListBoxVariable();
            lb.SetBounds(0, 0, 150, 200);
            DskListBoxVariableItem plain = new DskListBoxVariableItem { strTitle = "plain" };
            TallItem tall = new TallItem { strTitle = "tall" };
            lb.Items.Add(plain);
            lb.Items.Add(tall);
            using (Form form = Ui.Show(lb))
            {
                // An item that keeps the default GetHeight gets the list box's ItemHeight.
                Assert.Equal(lb.ItemHeight, lb.GetItemRectangle(0).Height);
                Rectangle rc = lb.GetItemRectangle(1);
                Assert.Equal(30, rc.Height);
                // The override's green fill shows, sampled 60 pixels into the row.
                Ui.AssertNear(Color.Green, Ui.Capture(lb).GetPixel(rc.X + 60, rc.Y + 15), 4);

                // The hot state follows the pointer: moving onto an item sets its bHot, and moving
                // to another item clears it.
                Ui.Move(lb, Middle(rc));
                Assert.True(tall.bHot);
                Ui.Move(lb, Middle(lb.GetItemRectangle(0)));
                Assert.False(tall.bHot);
                Assert.True(plain.bHot);
                // A point 20 pixels below the last item is over no item, so none stays hot.
                Ui.Move(lb, new Point(10, rc.Bottom + 20));
                Assert.False(plain.bHot);
            }
        }

        [Fact]
        public void AClickReachesTheItemUnderThePointerOnly()
        {
            DskListBoxVariable lb = new DskListBoxVariable();
            lb.SetBounds(0, 0, 150, 200);
            TallItem first = new TallItem();
            TallItem second = new TallItem();
            lb.Items.Add(first);
            lb.Items.Add(second);
            using (Form form = Ui.Show(lb))
            {
                Ui.Click(lb, Middle(lb.GetItemRectangle(1)));
                // The item under the pointer gets the list box as the first argument and its own
                // index, 1, as the second.
                Assert.Equal(1, second.nClicked);
                Assert.Same(lb, second.clickedBy);
                Assert.Equal(-1, first.nClicked);

                second.nClicked = -1;
                // A click below the last item reaches no item, so both counters stay at -1.
                Ui.Click(lb, new Point(10, lb.GetItemRectangle(1).Bottom + 20));
                Assert.Equal(-1, first.nClicked);
                Assert.Equal(-1, second.nClicked);
            }
        }
    }
}
