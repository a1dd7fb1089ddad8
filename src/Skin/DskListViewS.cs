/*
 * Owner-draws a list view in the shared colour scheme. Column headers get a gradient fill, an
 * outline and centred text. In Details view, OnDrawItem returns at once and OnDrawSubItem paints
 * each cell: alternating row shading, a selection gradient, the item image and optional checkbox
 * in the first column, and text aligned to its column. In the other views, OnDrawItem draws the
 * image and label itself, using one of the two DrawBackGround overloads. A single row StringFormat
 * is shared by all these paths, so its Alignment is set again before every text draw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dsk4Cfg;

namespace DSK_CON.Skin
{
    public class DskListViewS : ListView
    {
        /// <summary>
        /// Pixel size taken for the checkbox glyph, used both to centre it vertically and to push
        /// the cell text past it.
        /// </summary>
        private static readonly int         g_CheckBoxWidth = 11;
        private StringFormat                m_headFormat;
        private StringFormat                m_rowFormat;
        /// <summary>
        /// All item and header text is drawn with this font, not with the control's Font property.
        /// </summary>
        private Font                        m_RealFont;
        /// <summary>
        /// Outline pen for the focused and selected backgrounds in both DrawBackGround overloads.
        /// </summary>
        private Pen                         m_border1;
        private Pen                         m_border2;

        public DskListViewS()
        {
            // Double buffering avoids flicker from the many owner-draw passes.
            DoubleBuffered      = true;

            BorderStyle         = BorderStyle.None;
            // OwnerDraw sends all painting to the three OnDraw overrides below.
            OwnerDraw           = true;

            m_headFormat        = new StringFormat();
            m_headFormat.LineAlignment      = StringAlignment.Center;
            m_headFormat.Alignment          = StringAlignment.Center;

            m_RealFont          = CfgColor.GetNormalFont();
            m_rowFormat         = new StringFormat();
            m_rowFormat.LineAlignment       = StringAlignment.Center;

            // The control's own Font is two points larger than m_RealFont; the list view sizes its
            // items with this Font while text is drawn in the smaller one.
            Font                = new Font(CfgColor.FontFamily, CfgColor.FontSize + 2);
            m_border1           = new Pen(CfgColor.ControlBorderColor);
            m_border2           = new Pen(CfgColor.WinBackgroud);
        }
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            Rectangle rc    = e.Bounds;
            // The one-pixel up-left shift puts each outline's left and top edges on the
            // neighbour's right and bottom lines, so adjacent headers share single grid lines.
            rc.Offset(-1, -1);
            Brush br        = CfgColor.NewLinearGradientBrush(rc);
            e.Graphics.FillRectangle(br, rc);

            Pen pen         = new Pen(CfgColor.GridHeaderColor);
            e.Graphics.DrawRectangle(pen, rc);
            br.Dispose();
            pen.Dispose();

            SolidBrush br2  = new SolidBrush(ForeColor);
            // The net shift from Bounds is (0, +2), which lowers the text two pixels below the
            // header's own centre.
            rc.Offset(1, 3);
            e.Graphics.DrawString(e.Header.Text, m_RealFont, br2, rc, m_headFormat);
            br2.Dispose();

        }
        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // Details rows are painted cell by cell in OnDrawSubItem, so nothing is drawn here.
            if (View == View.Details) return;

            Rectangle rcItem        = e.Bounds;
            Graphics g              = e.Graphics;
            g.SmoothingMode         = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            bool bLarge             = View == View.LargeIcon;

            bool bFocus             = (e.State & ListViewItemStates.Focused) != 0;
            bool bSelect            = (e.State & ListViewItemStates.Selected) != 0;

            // An item that is both focused and selected is styled as selected only; the white fill
            // with a border is for focused-only items.
            if (bFocus && bSelect) bFocus = false;

            // Large icons get their background over the whole item bounds; other views get it only
            // behind the text rectangle, further down.
            if (bLarge) DrawBackGround(e.Graphics, rcItem, bSelect, bFocus);

            Size szImage            = new Size(0, 0);

            //Draw Image
            ListViewItem item        = e.Item;
            if (item.ImageList != null)
            {
                Image img           = null;
                // A -1 or out-of-range ImageIndex draws no image, but ImageSize is still reserved,
                // so labels stay lined up.
                if (item.ImageIndex != -1 && item.ImageIndex < item.ImageList.Images.Count)
                {
                    img             = item.ImageList.Images[item.ImageIndex];
                }
                szImage             = e.Item.ImageList.ImageSize;
                Point pt            = e.Bounds.Location;
                if (bLarge)
                {
                    // The image is centred horizontally plus one pixel and placed 2 px from the
                    // top: an 80 px wide item with a 32 px image gets an x offset of 1+24=25.
                    pt.Offset(1 + (rcItem.Width - szImage.Width) / 2, 2);
                    // The extra 2 px covers that top gap, so the label starts below the image.
                    szImage.Height      += 2;
                }
                if (img != null) g.DrawImage(img, pt);
            }

            //Draw Text
            RectangleF rc;
            if (bLarge)
            {
                // The large-icon label fills the height left under the image, less 2 px, centred.
                rc              = new RectangleF(rcItem.X, rcItem.Y + szImage.Height, rcItem.Width, rcItem.Height - szImage.Height - 2);
                m_rowFormat.Alignment   = StringAlignment.Center;
            }
            else
            {
                // In the other views the label sits right of the image, stops 2 px short of the
                // right edge, and only this rectangle gets the background.
                rc              = new RectangleF(rcItem.X + szImage.Width, rcItem.Y, rcItem.Width - szImage.Width - 2, rcItem.Height);
                m_rowFormat.Alignment   = StringAlignment.Near;
                DrawBackGround(e.Graphics, rc, bSelect, bFocus);
            }

            if (bFocus || bSelect)
            {
                // A bold copy of the drawing font is made for each highlighted item and disposed
                // right after.
                Font bf         = new Font(m_RealFont.FontFamily, m_RealFont.Size, FontStyle.Bold);
                g.DrawString(e.Item.Text, bf, Brushes.Green, rc, m_rowFormat);
                bf.Dispose();
            }
            else
            {
                g.DrawString(e.Item.Text, m_RealFont, Brushes.Black, rc, m_rowFormat);
            }
        }
        /// <summary>
        /// RectangleF overload, used behind the label in non-large views. Focus gives a white fill
        /// with an outline, selection gives a light-blue vertical gradient with an outline, and
        /// anything else a plain white fill. The outline is drawn 1 px smaller so it stays inside
        /// rc.
        /// </summary>
        protected void DrawBackGround(Graphics g, RectangleF rc, bool bSelect, bool bFocus)
        {
            if (bFocus)
            {
                g.FillRectangle(Brushes.White, rc);
                g.DrawRectangle(m_border1, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
                return;
            }
            if (bSelect)
            {
                Color clrTop    = Color.FromArgb(219, 234, 252);
                Color clrBottom = Color.FromArgb(196, 221, 252);
                System.Drawing.Drawing2D.LinearGradientBrush br    = new System.Drawing.Drawing2D.LinearGradientBrush(
                    rc, clrTop, clrBottom, 90.0f);
                g.FillRectangle(br, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
                g.DrawRectangle(m_border1, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
                br.Dispose();
                return;
            }
            g.FillRectangle(Brushes.White, rc);
        }
        /// <summary>
        /// Rectangle overload for whole large-icon bounds. It has the same three cases, but the
        /// selected gradient and outline are inset on every side.
        /// </summary>
        protected void DrawBackGround(Graphics g, Rectangle rc, bool bSelect, bool bFocus)
        {
            if (bFocus)
            {
                g.FillRectangle(Brushes.White, rc);
                g.DrawRectangle(m_border1, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
                return;
            }
            if (bSelect)
            {
                Color clrTop    = Color.FromArgb(219, 234, 252);
                Color clrBottom = Color.FromArgb(196, 221, 252);
                System.Drawing.Drawing2D.LinearGradientBrush br    = new System.Drawing.Drawing2D.LinearGradientBrush(
                    rc, clrTop, clrBottom, 90.0f);
                Rectangle rcTemp = rc;
                // An 80x100 rectangle at (0,0) becomes 78x98 at (1,1).
                rcTemp.Inflate(-1, -1);
                g.FillRectangle(br, rcTemp);
                g.DrawRectangle(m_border1, rcTemp);
                br.Dispose();
                return;
            }
            g.FillRectangle(Brushes.White, rc);
        }
        /// <summary>
        /// Paints one Details cell. It fills the background, then draws the grid outline, then in
        /// column 0 the image and checkbox, then the text.
        /// </summary>
        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            CfgColor.StartGraphics(e.Graphics);
            Rectangle rcText    = e.Bounds;
            // The same one-pixel up-left shift as the headers, so neighbouring cells share grid
            // lines.
            rcText.Offset(-1, -1);
            Brush  br           = null;

            bool bSelect        = (e.ItemState & ListViewItemStates.Selected) == ListViewItemStates.Selected;
            bool bHotOrFocused  = (e.ItemState & ListViewItemStates.Hot) == ListViewItemStates.Hot ||
                (e.ItemState & ListViewItemStates.Focused) == ListViewItemStates.Focused;

            // Hot or focused rows get border-coloured grid lines; the others use the grid colour.
            Pen pen             = new Pen(bHotOrFocused ? CfgColor.ControlBorderColor : CfgColor.GridColor);

            if (bSelect)
            {
                Color clrSelect     = SystemColors.Highlight;
                br                  = new System.Drawing.Drawing2D.LinearGradientBrush(rcText, Color.FromArgb(96, 196, 255), clrSelect, 90.0f);
            }
            else
            {
                //Alter Row BackColor
                if (e.ItemIndex % 2 != 0)
                {
                    // Unselected rows with odd indexes (1, 3, 5…) get the alternate colour;
                    // unselected even rows get no fill.
                    br              = new SolidBrush(CfgColor.AlterRowBackColor);
                }
            }
            if (br != null)
            {
                e.Graphics.FillRectangle(br, rcText);
                br.Dispose();
            }
            e.Graphics.DrawRectangle(pen, rcText);
            pen.Dispose();
            // The net shift from Bounds is (0, +1) for the text.
            rcText.Offset(1, 2);
            if (e.ColumnIndex == 0)
            {
                //CheckBox
                ListViewItem item       = e.Item;
                if (item.ImageList != null)
                {
                    Size szImage         = item.ImageList.ImageSize;
                    if (item.ImageIndex != -1 && item.ImageIndex < item.ImageList.Images.Count)
                    {
                        // The image is drawn at the unshifted cell origin.
                        e.Graphics.DrawImage(item.ImageList.Images[item.ImageIndex], e.Bounds.Location);
                    }
                    // The text moves past ImageSize even when no image was drawn.
                    rcText.Offset(szImage.Width, 0);
                }

                if (CheckBoxes)
                {
                    System.Windows.Forms.VisualStyles.CheckBoxState state;
                    // Hot and normal checkbox states are chosen from the row state together with
                    // the item's Checked value.
                    if ((e.ItemState & ListViewItemStates.Hot) == ListViewItemStates.Hot)
                    {
                        state   = e.Item.Checked ?
                            System.Windows.Forms.VisualStyles.CheckBoxState.CheckedHot :
                            System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedHot;
                    }
                    else
                    {
                        state   = e.Item.Checked ?
                            System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal :
                            System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
                    }
                    System.Windows.Forms.CheckBoxRenderer.DrawCheckBox(e.Graphics,
                        new Point(rcText.X, rcText.Y - 1 + (rcText.Height - g_CheckBoxWidth) / 2), state);
                    // The text moves past the box plus a 1 px gap, 12 px in all.
                    rcText.Offset(g_CheckBoxWidth + 1, 0);
                }
            }
            // Column alignment maps to Near, Center or Far; it must be set for every cell because
            // the format is shared.
            HorizontalAlignment align   = Columns[e.ColumnIndex].TextAlign;
            if (align == HorizontalAlignment.Center)
            {
                m_rowFormat.Alignment   = StringAlignment.Center;
            }
            else if (align == HorizontalAlignment.Right)
            {
                m_rowFormat.Alignment   = StringAlignment.Far;
            }
            else
            {
                m_rowFormat.Alignment   = StringAlignment.Near;
            }
            // Cell text is black whether or not the row is selected.
            e.Graphics.DrawString(e.SubItem.Text, m_RealFont, Brushes.Black, rcText, m_rowFormat);
        }
    }
}
