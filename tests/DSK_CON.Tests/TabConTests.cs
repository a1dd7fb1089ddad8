/*
 * Tests a tab control whose tabs carry a close hot zone at the right edge and that paints its own
 * tabs. Clicking the selected tab's X asks the PreRemoveTabPage callback and removes the page only
 * when the callback returns true or is null. Painting is checked for the configured colours and
 * for a tag image taking precedence over the ImageList image. Both tests build three pages with
 * NewTabs, show them through Ui.Show and pump messages before clicking or capturing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dsk4Cfg;
using Xunit;

namespace DSK_CON.Tests
{
    public class TabConTests
    {
        private static DskTabCon NewTabs()
        {
            DskTabCon tabs = new DskTabCon();
            tabs.SetBounds(0, 0, 400, 300);
            tabs.TabPages.Add("First");
            tabs.TabPages.Add("Second");
            tabs.TabPages.Add("Third");
            return tabs;
        }

        /// <summary>
        /// Aims at the middle of the close zone: half of g_nCloseHotWidth left of the tab's right
        /// edge, vertically centred. For example, a right edge of 120 and a width of 16 give x =
        /// 112.
        /// </summary>
        private static Point CloseX(DskTabCon tabs, int nIndex)
        {
            Rectangle rc = tabs.GetTabRect(nIndex);
            return new Point(rc.Right - tabs.g_nCloseHotWidth / 2, rc.Y + rc.Height / 2);
        }

        [Fact]
        public void AClickOnTheSelectedTabsXRemovesItUnlessTheCallbackRefuses()
        {
            DskTabCon tabs = NewTabs();
            using (Form form = Ui.Show(tabs))
            {
                List<int> asked = new List<int>();
                bool bAllow = false;
                // The lambda captures bAllow by reference, so setting it later changes the answer
                // without reassigning the delegate.
                tabs.PreRemoveTabPage = delegate(int index) { asked.Add(index); return bAllow; };
                tabs.SelectedIndex = 1;
                Application.DoEvents();

                Ui.Click(tabs, CloseX(tabs, 1));
                Assert.Equal(3, tabs.TabCount);
                Assert.Equal(new[] { 1 }, asked.ToArray());

                Rectangle rcTitle = tabs.GetTabRect(1);
                // A click near the title's left edge, outside the X, must not consult the
                // callback.
                Ui.Click(tabs, new Point(rcTitle.X + 4, rcTitle.Y + rcTitle.Height / 2));
                Assert.Single(asked);

                bAllow = true;
                Ui.Click(tabs, CloseX(tabs, 1));
                Assert.Equal(new[] { "First", "Third" }, new[] { tabs.TabPages[0].Text, tabs.TabPages[1].Text });

                // With no callback, the close goes ahead unasked.
                tabs.PreRemoveTabPage = null;
                tabs.SelectedIndex = 0;
                Application.DoEvents();
                Ui.Click(tabs, CloseX(tabs, 0));
                Assert.Equal(1, tabs.TabCount);
            }
        }

        [Fact]
        public void TabsArePaintedInTheConfiguredColoursWithTheTagsImage()
        {
            DskTabCon tabs = NewTabs();
            ImageList images = new ImageList();
            images.ImageSize = new Size(12, 12);
            images.Images.Add(Ui.Solid(Color.Blue, 12));
            tabs.ImageList = images;
            tabs.TabPages[2].ImageIndex = 0;
            tabs.TabPages[2].Tag = new DskImageItem { Image = Ui.Solid(Color.Red, 12) };
            using (Form form = Ui.Show(tabs))
            {
                Bitmap bmp = Ui.Capture(tabs);
                Rectangle rcSelected = tabs.GetTabRect(0);
                // Sampling 3 px in and 4 px above the bottom reads the background fill, within a
                // tolerance of 4.
                Ui.AssertNear(CfgColor.SelectTabColor, bmp.GetPixel(rcSelected.X + 3, rcSelected.Bottom - 4), 4);
                Rectangle rcOther = tabs.GetTabRect(1);
                Ui.AssertNear(CfgColor.TabColor, bmp.GetPixel(rcOther.X + 3, rcOther.Bottom - 4), 4);
                Assert.True(Ui.Any(bmp, rcOther, c => c.R < 40 && c.G < 40 && c.B < 40));

                Rectangle rcImage = tabs.GetTabRect(2);
                Assert.True(Ui.Any(bmp, rcImage, c => Ui.Near(Color.Red, c, 4)));
                // Red present and blue absent shows the tag's image replaces ImageList entry 0.
                Assert.False(Ui.Any(bmp, rcImage, c => Ui.Near(Color.Blue, c, 4)));
                // An offset of 7 px lands inside the 12 px image, so the image sits at the tab's
                // left side.
                Point pt = new Point(rcImage.X + 7, rcImage.Y + rcImage.Height / 2);
                Ui.AssertNear(Color.Red, bmp.GetPixel(pt.X, pt.Y), 4);

                // The tab rectangles are re-read after the move, and the image must still appear.
                tabs.Alignment = TabAlignment.Bottom;
                rcImage = tabs.GetTabRect(2);
                Assert.True(Ui.Any(Ui.Capture(tabs), rcImage, c => Ui.Near(Color.Red, c, 4)));
            }
        }
    }
}
