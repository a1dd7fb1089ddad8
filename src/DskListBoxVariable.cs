/*
 * Shows owner-drawn rows of varying height whose items, all cast to DskListBoxVariableItem, choose
 * their own height, may draw themselves, receive clicks and are told when the mouse hovers over
 * them. OnMeasureItem asks each item for its height. OnMouseMove keeps one hot item by flipping
 * bHot and repainting only the rows whose state changed, and OnMouseClick passes a hit to its
 * item. Painting draws the background, lets the item draw itself, and falls back to the item's
 * text when the item declines.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DSK_CON.Base;
using System.Windows.Forms;

namespace DSK_CON
{
    public class DskListBoxVariable : DListBox
    {
        /// <summary>
        /// Index of the item whose bHot is currently set, or -1 when none is.
        /// </summary>
        int m_noldHotIndex;
        private StringFormat m_StringFormat = new StringFormat();

        public DskListBoxVariable()
        {
            DrawMode = DrawMode.OwnerDrawVariable;
            m_noldHotIndex = -1;
            BorderStyle = BorderStyle.None;
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            // Starts from the control's ItemHeight so that an item returning 0 from GetHeight
            // keeps the default height.
            e.ItemHeight = this.ItemHeight;
            if (e.Index != -1)
            {
                // Every item must be a DskListBoxVariableItem, otherwise this cast throws.
                DskListBoxVariableItem item = (DskListBoxVariableItem)this.Items[e.Index];
                int nHeight = item.GetHeight();
                if (nHeight != 0)
                {
                    e.ItemHeight = nHeight;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int nIndex = IndexFromPoint(e.Location);
            if (nIndex != m_noldHotIndex)
            {
                DskListBoxVariableItem item;
                // The bound check skips an index that no longer fits the list, for example after
                // items are removed.
                if (m_noldHotIndex != -1 && m_noldHotIndex < this.Items.Count)
                {
                    item = (DskListBoxVariableItem)Items[m_noldHotIndex];
                    item.bHot = false;
                    this.ReDrawItem(m_noldHotIndex);

                    m_noldHotIndex = -1;
                }

                if (nIndex != -1 && nIndex < Items.Count)
                {
                    // The returned index is dropped unless the item's rectangle contains the
                    // point, so space outside any row lights nothing.
                    Rectangle rect = GetItemRectangle(nIndex);
                    if (!rect.Contains(e.Location))
                    {
                        nIndex = -1;
                    }
                }

                if (nIndex != -1 && nIndex < Items.Count)
                {
                    item = (DskListBoxVariableItem)Items[nIndex];
                    item.bHot = true;
                    this.ReDrawItem(nIndex);

                    m_noldHotIndex = nIndex;
                }
            }

        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int nIndex = IndexFromPoint(e.Location);
            // As in OnMouseMove, the point must lie in the item's own rectangle.
            if (nIndex != -1 && nIndex < Items.Count && GetItemRectangle(nIndex).Contains(e.Location))
            {
                DskListBoxVariableItem item = (DskListBoxVariableItem)Items[nIndex];
                // The result of DoClickEvent is ignored; the control and the index are passed so
                // the item can act on its list.
                item.DoClickEvent(this, nIndex);
            }
        }

        protected void ReDrawItem(int nIndex)
        {
            Rectangle rc = GetItemRectangle(nIndex);
            // Only the row's rectangle is invalidated, leaving child controls alone, so OnDrawItem
            // repaints just that row with its new bHot.
            Invalidate(rc, false);
        }

        protected void DrawItemBackGround(Graphics g, Rectangle rcbound, bool bSelect)
        {
            if (bSelect)
            {
                Color clr = Color.FromArgb(228, 138, 0);
                // A new brush is sized to each row's bounds so the whole gradient fits rows of any
                // height, and it is disposed right after the fill.
                LinearGradientBrush lgClrBrush = new LinearGradientBrush(rcbound, Color.White, Color.White,
                    LinearGradientMode.Vertical);
                ColorBlend blend = new ColorBlend();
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
                g.FillRectangle(Brushes.White, rcbound);
                g.FillRectangle(lgClrBrush, rcbound);
                lgClrBrush.Dispose();
                // Subtracting one from width and height keeps the border inside the row, because
                // DrawRectangle covers one pixel more in each direction.
                g.DrawRectangle(Pens.Black, rcbound.X, rcbound.Y, rcbound.Width - 1, rcbound.Height - 1);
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
            // The background is painted before the item gets its chance, so an item's DrawItem
            // draws on top of it.
            DrawItemBackGround(g, rcbound, bSelected);
            if (e.Index != -1 && e.Index < Items.Count)
            {
                DskListBoxVariableItem item = (DskListBoxVariableItem)Items[e.Index];
                // A true result means the item drew itself and the default text is skipped; false
                // falls through to the text.
                if (item.DrawItem(e))
                {
                    return;
                }
            }

            if (bSelected)
            {
                clrForeColor = Color.Black;
            }
            if (e.Index != -1)
            {
                SolidBrush sbsh = new SolidBrush(clrForeColor);
                DrawItemTitle(g, rcbound, sbsh, Items[e.Index].ToString(), e.Font);
                sbsh.Dispose();
            }
        }

    }
}
