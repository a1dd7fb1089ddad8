/*
 * Tests the skin. BorderPanel takes over an existing control's place and draws a border around it.
 * DskListViewS paints headers, stripes, selection, check boxes and icons in details, large icon
 * and list views. The shared list has four items, each with a lime icon, and the first item is
 * checked. Each test samples pixel colours at points derived from the control's own item and cell
 * bounds.
 */
using System.Drawing;
using System.Windows.Forms;
using Dsk4Cfg;
using DSK_CON.Skin;
using Xunit;

namespace DSK_CON.Tests
{
    public class SkinTests
    {
        [Fact]
        public void BorderPanelTakesTheControlsPlaceAndHoldsItInset()
        {
            TextBox text = new TextBox();
            text.Multiline = true;
            // A non-zero position and an explicit anchor let the test check that the panel copies
            // them exactly.
            text.SetBounds(20, 30, 200, 100);
            text.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            using (Form form = Ui.Show(text))
            {
                BorderPanel panel = new BorderPanel();
                panel.SetSubControl(text);
                // Lets pending layout and paint messages run before anything is measured.
                Application.DoEvents();

                Assert.Same(form, panel.Parent);
                Assert.Same(panel, text.Parent);
                Assert.False(form.Controls.Contains(text));
                // The panel takes the text box's parent, bounds and anchor.
                Assert.Equal(new Rectangle(20, 30, 200, 100), panel.Bounds);
                Assert.Equal(AnchorStyles.Top | AnchorStyles.Left, panel.Anchor);
                int nBorder = CfgColor.ControlBorderWidth;
                // The text box moves inside the panel and is inset by ControlBorderWidth on every
                // side, so 200 wide becomes 200 - 2 * border.
                Assert.Equal(new Rectangle(nBorder, nBorder, 200 - 2 * nBorder, 100 - 2 * nBorder), text.Bounds);

                Bitmap bmp = Ui.Capture(panel);
                // Border colour appears on the left edge and on the bottom row, y 99 of a
                // 100-pixel-tall panel.
                Ui.AssertNear(CfgColor.ControlBorderColor, bmp.GetPixel(0, 50), 2);
                Ui.AssertNear(CfgColor.ControlBorderColor, bmp.GetPixel(100, 99), 2);

                panel.Size = new Size(300, 150);
                // Resizing the panel resizes the child and keeps the same inset.
                Assert.Equal(new Size(300 - 2 * nBorder, 150 - 2 * nBorder), text.Size);
            }
        }

        private static DskListViewS NewList()
        {
            DskListViewS lv = new DskListViewS();
            lv.SetBounds(0, 0, 400, 300);
            lv.CheckBoxes = true;
            lv.Columns.Add("Name", 120);
            lv.Columns.Add("Size", 80, HorizontalAlignment.Right);
            ImageList images = new ImageList();
            images.ImageSize = new Size(16, 16);
            // Solid lime images make the icons easy to find by colour.
            images.Images.Add(Ui.Solid(Color.Lime, 16));
            lv.SmallImageList = images;
            lv.LargeImageList = images;
            for (int i = 0; i < 4; i++)
            {
                // Each item uses image 0; the Size column holds 0, 10, 20 and 30.
                ListViewItem item = new ListViewItem(new[] { "item" + i, (i * 10).ToString() }, 0);
                lv.Items.Add(item);
            }
            lv.Items[0].Checked = true;
            return lv;
        }

        [Fact]
        public void DetailsViewHasGradientHeadersStripesSelectionChecksAndIcons()
        {
            DskListViewS lv = NewList();
            lv.View = View.Details;
            using (Form form = Ui.Show(lv))
            {
                lv.Items[2].Selected = true;
                Bitmap bmp = Ui.Capture(lv);
                Rectangle rcRow0 = lv.Items[0].Bounds;
                // Just above the first row is the bottom of the header, near the gradient's lower
                // colour.
                Ui.AssertNear(Color.FromArgb(196, 221, 252), bmp.GetPixel(60, rcRow0.Y - 3), 20);
                Ui.AssertNear(Color.White, bmp.GetPixel(150, rcRow0.Y + rcRow0.Height / 2), 2);
                Rectangle rcRow1 = lv.Items[1].Bounds;
                // Row 0 is white and row 1 uses AlterRowBackColor, so the stripes alternate.
                Ui.AssertNear(CfgColor.AlterRowBackColor, bmp.GetPixel(150, rcRow1.Y + rcRow1.Height / 2), 2);
                Rectangle rcRow2 = lv.Items[2].Bounds;
                Color selected = bmp.GetPixel(150, rcRow2.Y + rcRow2.Height / 2);
                // The selected row reads strongly blue with low red.
                Assert.True(selected.B > 200 && selected.R < 150, "selected row " + selected);

                // The icon fills the row's left corner.
                Ui.AssertNear(Color.Lime, bmp.GetPixel(rcRow0.X + 4, rcRow0.Y + 4), 2);
                // The check box lies 17 pixels past the row start, after the 16-pixel icon. Rows 0
                // (checked) and 3 (unchecked) are compared over the same 12-pixel strip.
                Rectangle rcCheck0 = new Rectangle(rcRow0.X + 17, rcRow0.Y, 12, rcRow0.Height);
                Rectangle rcCheck3 = new Rectangle(rcRow0.X + 17, lv.Items[3].Bounds.Y, 12, rcRow0.Height);
                // Even the unchecked box draws some ink, its outline.
                Assert.True(Ui.Any(bmp, rcCheck3, c => c.R < 200));
                int nInk0 = 0, nInk3 = 0;
                for (int x = 0; x < 12; x++)
                {
                    for (int y = 0; y < rcRow0.Height; y++)
                    {
                        nInk0 += bmp.GetPixel(rcCheck0.X + x, rcCheck0.Y + y).R < 100 ? 1 : 0;
                        nInk3 += bmp.GetPixel(rcCheck3.X + x, rcCheck3.Y + y).R < 100 ? 1 : 0;
                    }
                }
                // The checked box has more dark pixels than the unchecked one because it also
                // draws the tick.
                Assert.True(nInk0 > nInk3, "a checked box has its tick");
            }
        }

        [Theory]
        [InlineData(View.LargeIcon)]
        [InlineData(View.List)]
        public void IconViewsDrawTheIconTextAndSelection(View view)
        {
            DskListViewS lv = NewList();
            lv.View = view;
            using (Form form = Ui.Show(lv))
            {
                lv.Items[1].Selected = true;
                Bitmap bmp = Ui.Capture(lv);
                // Frame colour expected around a selected icon item.
                Color border = Color.FromArgb(125, 162, 206);
                Rectangle rc2 = lv.Items[2].Bounds;
                // An unselected item shows its icon and dark text but no selection frame.
                Assert.True(Ui.Any(bmp, rc2, c => Ui.Near(Color.Lime, c, 2)));
                Assert.True(Ui.Any(bmp, rc2, c => c.R < 60 && c.G < 60 && c.B < 60));
                Assert.False(Ui.Any(bmp, rc2, c => Ui.Near(border, c, 2)));
                Rectangle rc1 = lv.Items[1].Bounds;
                // The selected item has the frame and a light fill near (208, 228, 252). It also
                // has pixels that pass the green test, as the lime icon's do.
                Assert.True(Ui.Any(bmp, rc1, c => Ui.Near(border, c, 2)));
                Assert.True(Ui.Any(bmp, rc1, c => Ui.Near(Color.FromArgb(208, 228, 252), c, 10)));
                Assert.True(Ui.Any(bmp, rc1, c => c.G > 90 && c.R < 60 && c.B < 60));
            }
        }
    }
}
