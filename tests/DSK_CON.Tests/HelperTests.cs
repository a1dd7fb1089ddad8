/*
 * Tests small helpers. DskShell.ExecuteFile starts a program and reports failure;
 * Module.YYEIDToDateTime turns a number into a DateTime; API.StrsToHex reads one byte of a hex
 * string. The GDIPlus tests cover a rounded rectangle path, alignment mapping, and arrow
 * triangles. The arrow tests draw into a white 40 by 40 bitmap and check exact black pixels at
 * points inside and outside each triangle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Xunit;

namespace DSK_CON.Tests
{
    public class HelperTests
    {
        [Fact]
        public void ExecuteFileStartsAProgramOrLogsWhyNot()
        {
            // The file exists and exits at once, so both the overload with arguments and the one
            // without return true.
            Assert.True(DskShell.ExecuteFile("/bin/true", "--help"));
            Assert.True(DskShell.ExecuteFile("/bin/true"));

            int nLength = Ui.ErrorLog().Length;
            Assert.False(DskShell.ExecuteFile("/no/such/program", "-x"));
            Assert.False(DskShell.ExecuteFile("/no/such/program"));
            string strLog = Ui.ErrorLog().Substring(nLength);
            // Each failing call logs one Win32Exception. Splitting on that name gives one more
            // piece than there are occurrences, so 3 pieces mean 2 entries.
            Assert.Equal(2, strLog.Split(new[] { "Win32Exception" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void YYEIDReadsAsADateAndZeroPartsAreFilledIn()
        {
            // An eight-digit number reads as year, month and day. Month and day parts of zero
            // become 1, a number with no year part takes the current year, and month 13 throws
            // ArgumentOutOfRangeException.
            Assert.Equal(new DateTime(2024, 3, 15), Module.YYEIDToDateTime(20240315));
            Assert.Equal(new DateTime(2024, 1, 1), Module.YYEIDToDateTime(20240000));
            Assert.Equal(new DateTime(DateTime.Now.Year, 7, 4), Module.YYEIDToDateTime(704));
            Assert.Throws<ArgumentOutOfRangeException>(() => Module.YYEIDToDateTime(20241301));
        }

        [Fact]
        public void StrsToHexReadsTheByteAtItsIndex()
        {
            // The index counts bytes of two hex digits each: index 2 reads characters 4 and 5,
            // index 0 the first pair. Index 3 would start at character 6 of a six-character
            // string, so it throws.
            Assert.Equal(255, API.StrsToHex("0A1BFF", 2));
            Assert.Equal(10, API.StrsToHex("0A1BFF", 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => API.StrsToHex("0A1BFF", 3));
        }

        [Fact]
        public void RoundRectPathCutsItsCorners()
        {
            // Arguments are x, y, width and height, then a corner radius of 5.
            GraphicsPath path = GDIPlus.CreateRoundRectPath(0, 0, 100, 40, 5);
            RectangleF rc = path.GetBounds();
            // The straight edges still reach every side, so the bounds equal the full rectangle.
            Assert.Equal(new RectangleF(0, 0, 100, 40), rc);
            Assert.True(path.IsVisible(50, 20));
            Assert.True(path.IsVisible(99, 20));
            Assert.True(path.IsVisible(95, 1));
            // Points half a pixel inside a corner fall outside the arc, while (95, 1), past the
            // arc's end, lies inside.
            Assert.False(path.IsVisible(0.5f, 0.5f));
            Assert.False(path.IsVisible(99.5f, 39.5f));
        }

        [Fact]
        public void AlignmentsMapToStringAlignment()
        {
            Assert.Equal(StringAlignment.Far, GDIPlus.ListViewAlignToGDI(HorizontalAlignment.Right));
            Assert.Equal(StringAlignment.Center, GDIPlus.ListViewAlignToGDI(HorizontalAlignment.Center));
            Assert.Equal(StringAlignment.Near, GDIPlus.ListViewAlignToGDI(HorizontalAlignment.Left));

            // Maps by the horizontal part of the alignment: BottomRight is Far, TopCenter is
            // Center, and NotSet falls to Near.
            Assert.Equal(StringAlignment.Far, GDIPlus.DataGridAlignToGDI(DataGridViewContentAlignment.BottomRight));
            Assert.Equal(StringAlignment.Center, GDIPlus.DataGridAlignToGDI(DataGridViewContentAlignment.TopCenter));
            Assert.Equal(StringAlignment.Near, GDIPlus.DataGridAlignToGDI(DataGridViewContentAlignment.NotSet));

            // Maps by the vertical part instead, so BottomLeft is Far even though it is
            // left-aligned.
            Assert.Equal(StringAlignment.Far, GDIPlus.DataGridLineAlignToGDI(DataGridViewContentAlignment.BottomLeft));
            Assert.Equal(StringAlignment.Center, GDIPlus.DataGridLineAlignToGDI(DataGridViewContentAlignment.MiddleRight));
            Assert.Equal(StringAlignment.Near, GDIPlus.DataGridLineAlignToGDI(DataGridViewContentAlignment.TopRight));
        }

        private static Bitmap Draw(Action<Graphics> draw)
        {
            Bitmap bmp = new Bitmap(40, 40);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // A white background makes black pixels come only from the arrow's fill.
                g.Clear(Color.White);
                draw(g);
            }
            return bmp;
        }

        private static bool Black(Bitmap bmp, int x, int y)
        {
            // Compared as ARGB because Color equality also compares the named-colour state, which
            // a pixel read from a bitmap lacks.
            return bmp.GetPixel(x, y).ToArgb() == Color.Black.ToArgb();
        }

        [Fact]
        public void ArrowsAreTheTrianglesTheirCommentsGive()
        {
            // Right: width 7, height 20 gives (0,3), (7,10), (0,17).
            Bitmap right = Draw(g => GDIPlus.DrawArrowRright(g, new Rectangle(0, 0, 7, 20), Brushes.Black));
            Assert.True(Black(right, 1, 10));
            Assert.True(Black(right, 1, 5));
            // (1, 1) lies above the top vertex at y 3. The slanted edge from (0, 3) to (7, 10)
            // reaches only x 2 at y 5, so (6, 5) is outside while (1, 5) is inside.
            Assert.False(Black(right, 1, 1));
            Assert.False(Black(right, 6, 5));
            Bitmap rightF = Draw(g => GDIPlus.DrawArrowRright(g, new RectangleF(0, 0, 7, 20), Brushes.Black));
            Assert.True(Black(rightF, 1, 10));
            Assert.False(Black(rightF, 1, 1));

            // Down: a 20 square gives (0,0), (10,10), (20,0); up mirrors it: (0,10), (10,0), (20,10).
            Bitmap down = Draw(g => GDIPlus.DrawArrowDown(g, new Rectangle(0, 0, 20, 20), Brushes.Black));
            Assert.True(Black(down, 10, 2));
            // At y 1 the down triangle spans x 1 to 19, so (18, 1) is inside and (22, 1) lies
            // beyond its 20-pixel width.
            Assert.True(Black(down, 18, 1));
            Assert.False(Black(down, 22, 1));
            Assert.False(Black(down, 10, 12));
            // At y 8 the down triangle narrows to x 8 to 12, so (1, 8) is outside, and (10, 12)
            // lies below the apex.
            Assert.False(Black(down, 1, 8));
            Bitmap up = Draw(g => GDIPlus.DrawArrowUp(g, new Rectangle(0, 0, 20, 20), Brushes.Black));
            Assert.True(Black(up, 10, 8));
            // At y 9 the up triangle spans x 1 to 19, so (18, 9) is inside.
            Assert.True(Black(up, 18, 9));
            Assert.False(Black(up, 22, 9));
            Assert.False(Black(up, 10, 12));
            // At y 2 the up triangle spans only x 8 to 12, so (1, 2) is outside, and (10, 12) lies
            // below its base.
            Assert.False(Black(up, 1, 2));
        }
    }
}
