/*
 * A TabControl that paints itself entirely. Each tab is drawn as a polygon with cut corners, an
 * optional icon, its title and an "X" glyph at its right end. A click inside the selected tab's X
 * area closes that tab, after asking the PreRemoveTabPage callback, which can refuse by returning
 * false. Colours come from Dsk4Cfg.CfgColor. Icons come from a DskImageItem in the page's Tag when
 * one is set, otherwise from ImageList by ImageIndex.
 */
using System;
using System.Windows.Forms;
using System.Drawing;



namespace DSK_CON
{
    /// <summary>
    /// 带关闭按钮的自绘Tab控件
    /// </summary>
    /// 
    public class DskTabCon : TabControl
    {
        /// <summary>
        /// 事件，Remove动作执行之前的回调
        /// </summary>
        public PreRemoveTab PreRemoveTabPage;
        /// <summary>
        /// Used only by OnDrawItem to fill the tab background.
        /// </summary>
        private Brush m_PageItemBk = Brushes.White;
        private StringFormat m_PageItemSF ;
        private Pen m_penBorder;
        /// <summary>
        /// Width in pixels of the close area at the right end of a tab, shared by the drawing and
        /// the click hit test. The title rectangle is not shrunk by this width.
        /// </summary>
        public readonly int g_nCloseHotWidth = 15;
        /// <summary>
        /// 构造函数
        /// </summary>
        public DskTabCon()
            : base()
        {
            PreRemoveTabPage = null;
            this.DrawMode = TabDrawMode.OwnerDrawFixed;
            m_PageItemSF = new StringFormat();
            m_PageItemSF.LineAlignment = StringAlignment.Center;
            m_penBorder = new Pen(Dsk4Cfg.CfgColor.ControlBorderColor);
            // UserPaint and AllPaintingInWmPaint send all painting through OnPaint, DoubleBuffer
            // avoids flicker, and ResizeRedraw repaints on every resize.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The border pen belongs to this control and is released with it.
                m_penBorder.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 绘制控件
        /// </summary>
        /// <param name="e"></param>



        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            {
                //fill the parent of control
                SolidBrush bshBack = new SolidBrush(Dsk4Cfg.CfgColor.WinBackgroud);
                // The background fill covers the whole client area, including the strip behind the
                // tabs.
                e.Graphics.FillRectangle(bshBack, ClientRectangle);
                bshBack.Dispose();

                //draw the border of the page area
                if (SelectedTab != null)
                {
                    // The page area is grown by the 3D border width so the frame sits outside it,
                    // then shrunk by 2 so its right and bottom edges lie inside. For example, a
                    // border of 2 and a display area (4,24,100,80) give a frame at (2,22,102,82).
                    Rectangle rc = DisplayRectangle;
                    int nInflation = SystemInformation.Border3DSize.Width ;              
                    rc.Inflate(nInflation, nInflation);
                    TabPage tp = SelectedTab;
                    if (tp != null)
                    {
                        rc.Width -= 2;
                        rc.Height -= 2;
                        e.Graphics.DrawRectangle(m_penBorder, rc);
                    }
                }

                //draw every tabItem
                if (TabCount > 0)
                {
                    for (int i = 0; i < TabCount; i++)
                    {
                        {
                            // Tabs are drawn after the frame, so the selected tab can paint over
                            // the frame line below it.
                            DrawTab(e.Graphics, TabPages[i], i);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 绘制Tab子项，一个tabitem上有图标，有文本，有x的关闭图标
        ///	其中图标都牵涉到图标和文本之间的缩进
        /// </summary>
        /// <param name="g"></param>
        /// <param name="tp"></param>
        /// <param name="nIndex"></param>
        private void DrawTab(Graphics g, TabPage tp, int nIndex)
        {
            string title = tp.Text;
            Rectangle rcTabItem = GetTabRect(nIndex);
            bool bSelect = (SelectedIndex == nIndex);
            // Seven points trace a closed outline with 3-pixel cut corners. For a top tab at left
            // 0, top 0, right 80, bottom 20, the points are (0,20), (0,3), (3,0), (77,0), (80,3),
            // (80,20), (0,20).
            Point[] points = new Point[7];
            if (Alignment == TabAlignment.Top)
            {
                // Make Polygon
                points[0] = new Point(rcTabItem.Left, rcTabItem.Bottom);
                points[1] = new Point(rcTabItem.Left, rcTabItem.Top + 3);
                points[2] = new Point(rcTabItem.Left + 3, rcTabItem.Top);
                points[3] = new Point(rcTabItem.Right - 3, rcTabItem.Top);
                points[4] = new Point(rcTabItem.Right, rcTabItem.Top + 3);
                points[5] = new Point(rcTabItem.Right, rcTabItem.Bottom);
                points[6] = new Point(rcTabItem.Left, rcTabItem.Bottom);
            }
            else
            {
                // Every alignment other than Top, including Left and Right, gets this bottom-cut
                // shape.
                points[0] = new Point(rcTabItem.Left, rcTabItem.Top);
                points[1] = new Point(rcTabItem.Right, rcTabItem.Top);
                points[2] = new Point(rcTabItem.Right, rcTabItem.Bottom - 3);
                points[3] = new Point(rcTabItem.Right - 3, rcTabItem.Bottom);
                points[4] = new Point(rcTabItem.Left + 3, rcTabItem.Bottom);
                points[5] = new Point(rcTabItem.Left, rcTabItem.Bottom - 3);
                points[6] = new Point(rcTabItem.Left, rcTabItem.Top);
            }
            Brush brush = null;

            if (bSelect)
            {
                brush = new SolidBrush(Dsk4Cfg.CfgColor.SelectTabColor);

            }
            else
            {
                brush = new SolidBrush(Dsk4Cfg.CfgColor.TabColor);
            }
            g.FillPolygon(brush, points);
            brush.Dispose();
            // Moving the last point onto point 5 leaves the base edge open for DrawLines below.
            // DrawPolygon still closes the figure, which is why the selected branch paints over
            // the base in the page colour.
            points[6].X = points[5].X;
            points[6].Y = points[5].Y;
            //draw border
            if (bSelect)
            {
                g.DrawPolygon(m_penBorder, points);
                Pen penTemp = new Pen(tp.BackColor);
                // Lines in the page's BackColor paint over the tab's base edge and the row beside
                // it, so the selected tab merges with the page.
                if (this.Alignment == TabAlignment.Top)
                {
                    g.DrawLine(penTemp, rcTabItem.Left + 1, rcTabItem.Bottom,
                        rcTabItem.Right - 1, rcTabItem.Bottom);
                    g.DrawLine(penTemp, rcTabItem.Left + 1, rcTabItem.Bottom + 1,
                        rcTabItem.Right - 1, rcTabItem.Bottom + 1);
                }
                else if (this.Alignment == TabAlignment.Bottom)
                {
                    g.DrawLine(penTemp, rcTabItem.Left + 1, rcTabItem.Top,
                        rcTabItem.Right - 1, rcTabItem.Top);
                    g.DrawLine(penTemp, rcTabItem.Left + 1, rcTabItem.Top - 1,
                        rcTabItem.Right - 1, rcTabItem.Top - 1);
                    g.DrawLine(penTemp, rcTabItem.Left + 1, rcTabItem.Top - 2,
                        rcTabItem.Right - 1, rcTabItem.Top - 2);
                }
                penTemp.Dispose();
            }
            else
            {
                // Unselected tabs get an open outline with no line along the base.
                g.DrawLines(SystemPens.ControlDark, points);
            }
            //绘制图标group
            Rectangle rcText = rcTabItem;
            // An icon is drawn only when an ImageList is set and the page has an ImageIndex. A
            // non-null Tag must be a DskImageItem, or the cast throws.
            if (this.ImageList != null && tp.ImageIndex != -1)
            {
                Image image;
                if (tp.Tag != null)
                {
                    DskImageItem imagenode = (DskImageItem)tp.Tag;
                    image = imagenode.Image;
                }
                else
                {
                    image = ImageList.Images[tp.ImageIndex];
                }
                Rectangle rcpic = GetImageRect(rcTabItem, ImageList.ImageSize.Width, ImageList.ImageSize.Height);
               
                // A null image is skipped, but the text is still shifted as if an icon were there.
                if (image != null)
                {
                    g.DrawImage(image, rcpic);
                }
                // The text starts at the icon's right edge and loses the icon width plus 1. For
                // example, a tab at x=10 with width 80 and 16-pixel icons puts the icon at x=11
                // and the text at x=27 with width 63.
                rcText.Width = rcText.Width-(ImageList.ImageSize.Width+1);
                rcText.X = rcpic.Right;
            }

            //写文本Title
            g.DrawString(title, this.Font, Brushes.Black, rcText, m_PageItemSF);
            //绘制关闭图标
            rcTabItem.Offset(rcTabItem.Width - g_nCloseHotWidth, 0);
            rcTabItem.Width = g_nCloseHotWidth;
            g.DrawString("X", this.Font, Brushes.Black, rcTabItem, m_PageItemSF);


        }
         /// <summary>
        /// 绘制一个子项tab
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {

            // The owner-draw item path: a white background, then the icon whenever an ImageList is
            // set, then the title.
            Graphics g = e.Graphics;
            Rectangle rc = e.Bounds;
            TabPage pageItem = TabPages[e.Index];
            string strTitle = TabPages[e.Index].Text;
            g.FillRectangle(m_PageItemBk, rc);
            //绘制图标group
            Rectangle rcText = rc;
                if (this.ImageList != null)
                {
                    Image image;
                    if (pageItem.Tag != null)
                    {
                        DskImageItem imagenode = (DskImageItem)pageItem.Tag;
                        image = imagenode.Image;
                    }
                    else
                    {
                        image = ImageList.Images[pageItem.ImageIndex];
                    }
                    Rectangle rcpic = GetImageRect(rc, ImageList.ImageSize.Width, ImageList.ImageSize.Height);
                    g.DrawImage(image, rcpic);
                    rcText.Width = rcText.Width - (ImageList.ImageSize.Width+1);
                    rcText.X = rcpic.Right;
                }

            //写文本Title
            g.DrawString(strTitle, this.Font, Brushes.Black, rcText, m_PageItemSF);
            //绘制关闭图标
            if (e.State == DrawItemState.Selected)
            {
                rc.Offset(rc.Width - g_nCloseHotWidth, 0);
                rc.Width = g_nCloseHotWidth;
                g.DrawString("X", this.Font, Brushes.Black, rc, m_PageItemSF);
            }
        }
        /// <summary>
        /// 根据提供的ImageList的大小，生成图标区域
        /// </summary>
        /// <param name="rcBound"></param>
        /// <returns></returns>
        protected Rectangle GetImageRect(Rectangle rcBound,int nWidth,int nHeight)
        {
            // The icon box starts at the bound's top-left corner with the ImageList image size.
            // For example, a 20-pixel-high bound and 16-pixel icons give an offset of (1,2).
            Rectangle rcTemp = new Rectangle(rcBound.X, rcBound.Y, nWidth, nHeight);          
            // The X offset of 1 adds a one-pixel left margin; the image is centred vertically.
            rcTemp.Offset(1,( rcBound.Height - nHeight )/ 2);
            return rcTemp;
        }
        /// <summary>
        /// 鼠标点击消息
        /// 如果关闭按钮(X)被按动，则启动Removetab动作
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Only the currently selected tab's close area is tested; clicks anywhere else do
            // nothing here.
            Point xy = e.Location;
            int nSelect = this.SelectedIndex;
            if (nSelect < 0)
            {
                return;
            }

            Rectangle rcTab = GetTabRect(nSelect);
            // The hit area is shifted down 2 pixels, unlike the drawn X.
            rcTab.Offset(rcTab.Width - g_nCloseHotWidth, 2);
            rcTab.Width = g_nCloseHotWidth;
            if (rcTab.Contains(xy))
            {
                CloseTab(nSelect);
            }
        }
        /// <summary>
        /// 删除指定索引Tab子项
        /// </summary>
        /// <param name="i"></param>
        private void CloseTab(int i)
        {
            // The callback gets the tab index and can refuse by returning false; with no callback
            // the tab is always removed.
            if (this.PreRemoveTabPage != null)
            {
                bool bRemove = this.PreRemoveTabPage(i);
                if (bRemove == false)
                {
                    return;
                }
            }
            // The page is removed from the collection only; it is not disposed here.
            this.TabPages.Remove(TabPages[i]);
        }
   

    }
}
