/*
 * Draws a fixed-height owner-drawn list in which the selected row gets an orange vertical gradient
 * over white with a black border, and each row's text is vertically centred. The gradient brush is
 * built when the item height is set and kept in a field, so every selected row is painted with
 * that one brush. OnDrawItem paints the background first and then writes the item's ToString text
 * on top.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DSK_CON
{
    public class DskListBox : ListBox
    {
        /// <summary>
        /// Built by ItemHeightChange with its gradient running from y 0 to ItemHeight. A
        /// LinearGradientBrush repeats its pattern outside that band by default, so rows at
        /// multiples of ItemHeight each get the same stripe.
        /// </summary>
        private Brush m_bshItem;
        private StringFormat m_StringFormat = new StringFormat();

        public DskListBox()
        {
            ItemHeight =  30;
            m_StringFormat.LineAlignment = StringAlignment.Center;
            ItemHeightChange();
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public void SetItemHeight(int nNewHeight)
        {
            // Setting ItemHeight alone would leave the brush sized for the old height, so the
            // brush is rebuilt right after.
            ItemHeight = nNewHeight;
            ItemHeightChange();
        }

        protected void ItemHeightChange()
        {
            Rectangle rc = new Rectangle(0, 0, Width, ItemHeight);
            Color clr = Color.FromArgb(228, 138, 0);
            LinearGradientBrush lgClrBrush = new LinearGradientBrush(rc, Color.White, Color.White,
                LinearGradientMode.Vertical);
            ColorBlend blend = new ColorBlend();
            // Seven stops mirrored about the middle: white at both edges, alpha 140 at 0.3 and
            // 0.73, alpha 200 at 0.4 and 0.63, and solid orange at 0.51. With ItemHeight 30 the
            // solid band sits near y 15.
            blend.Positions = new float[] { 0.0f, 0.3f, 0.4f, 0.51f, 0.63f, 0.73f, 1.0f };
            blend.Colors = new Color[] { Color.White,
                                             Color.FromArgb(140, clr),
                                             Color.FromArgb(200, clr),
                                             clr,
                                             Color.FromArgb(200, clr),
                                             Color.FromArgb(140, clr),
                                             Color.White,
                };
            lgClrBrush.InterpolationColors = blend;
            // The replaced brush is disposed so that repeated height changes do not keep old GDI+
            // brushes alive.
            if (m_bshItem != null)
            {
                m_bshItem.Dispose();
            }
            m_bshItem = lgClrBrush;
        }

        protected void DrawItemBackGround(Graphics g, Rectangle rcbound, bool bSelect)
        {
            if (bSelect)
            {
                // White goes down first because the gradient is partly transparent and would
                // otherwise blend with whatever was drawn there before.
                g.FillRectangle(Brushes.White, rcbound);
                g.FillRectangle(m_bshItem, rcbound);
                // DrawRectangle covers Width+1 by Height+1 pixels, so the border rectangle is
                // shrunk by one to keep its right and bottom edges inside the row.
                Rectangle rcborder = rcbound;
                rcborder.Height -= 1;
                rcborder.Width -= 1;
                g.DrawRectangle(Pens.Black, rcborder);
            }
            else
            {
                g.FillRectangle(Brushes.White, rcbound);
            }
        }

        protected void DrawItemTitle(Graphics g, Rectangle rcText, Brush bsh, string strTitle, Font font)
        {
            g.DrawString(strTitle, font, bsh, rcText, m_StringFormat);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle rcbound = e.Bounds;
            Graphics g = e.Graphics;

            Color clrForeColor = e.ForeColor;

            bool bSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            DrawItemBackGround(g, rcbound, bSelected);

            // A selected row would otherwise use e.ForeColor's highlight text colour, so black is
            // drawn over the gradient instead.
            if (bSelected)
            {
                clrForeColor = Color.Black;
            }
            // An index of -1 means no item belongs to this call, so only the background is drawn.
            if (e.Index != -1)
            {
                SolidBrush sbsh = new SolidBrush(clrForeColor);
                DrawItemTitle(g, rcbound, sbsh, Items[e.Index].ToString(), e.Font);
                sbsh.Dispose();
            }
        }
    }
}
