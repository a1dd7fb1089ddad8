using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DSK_CON.Tests
{
    /// <summary>
    /// Shows controls on a Form under the display, reads their pixels back from the screen and
    /// sends them mouse messages through their own WndProc.
    /// </summary>
    internal static class Ui
    {
        public static Form Show(params Control[] controls)
        {
            Form form = new Form();
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(0, 0);
            form.Size = new Size(600, 400);
            form.Controls.AddRange(controls);
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static Bitmap Capture(Control c)
        {
            Application.DoEvents();
            c.Refresh();
            Application.DoEvents();
            Rectangle rc = c.RectangleToScreen(c.ClientRectangle);
            Bitmap bmp = new Bitmap(rc.Width, rc.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.CopyFromScreen(rc.Location, Point.Empty, rc.Size);
            }
            return bmp;
        }

        public static void Click(Control c, Point pt)
        {
            Send(c, 0x201, 1, pt);
            Send(c, 0x202, 0, pt);
        }

        public static void Move(Control c, Point pt)
        {
            Send(c, 0x200, 0, pt);
        }

        private static void Send(Control c, int nMsg, int nKeys, Point pt)
        {
            Message m = Message.Create(c.Handle, nMsg, (IntPtr)nKeys, (IntPtr)((pt.Y << 16) | pt.X));
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { m });
            Application.DoEvents();
        }

        /// <summary>
        /// A square picture of one colour.
        /// </summary>
        public static Bitmap Solid(Color clr, int nSize)
        {
            Bitmap bmp = new Bitmap(nSize, nSize);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(clr);
            }
            return bmp;
        }

        /// <summary>
        /// The text of error.log in the program's folder, where the library logs what it catches.
        /// </summary>
        public static string ErrorLog()
        {
            string strFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "error.log");
            return File.Exists(strFile) ? File.ReadAllText(strFile) : "";
        }

        /// <summary>
        /// True when the two colours differ by at most nTolerance in each channel.
        /// </summary>
        public static bool Near(Color expected, Color actual, int nTolerance = 12)
        {
            return Math.Abs(expected.R - actual.R) <= nTolerance && Math.Abs(expected.G - actual.G) <= nTolerance
                && Math.Abs(expected.B - actual.B) <= nTolerance;
        }

        public static void AssertNear(Color expected, Color actual, int nTolerance = 12)
        {
            Assert.True(Near(expected, actual, nTolerance), "expected " + expected + ", got " + actual);
        }

        /// <summary>
        /// True when some pixel of the rectangle passes the test.
        /// </summary>
        public static bool Any(Bitmap bmp, Rectangle rc, Func<Color, bool> test)
        {
            for (int x = rc.Left; x < rc.Right; x++)
            {
                for (int y = rc.Top; y < rc.Bottom; y++)
                {
                    if (test(bmp.GetPixel(x, y)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
