/*
 * Owner-draws list rows as a bold title at the top left with a smaller grey description below it,
 * on fixed 64-pixel rows. DetailListItem carries the text for one row, and every entry in Items
 * must be one, because OnDrawItem casts to it. Fonts and colours are read from Dsk4Cfg.CfgColor
 * once, in the constructor, so later changes to that configuration do not reach an existing list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace DSK_CON
{
    /// <summary>
    /// 让子项自绘制说明文本
    /// </summary>
    public class DetailListItem 
    {
        /// <summary>
        /// Drawn as the row's title, bold, and underlined when the row is selected.
        /// </summary>
        public string strName;

        /// <summary>
        /// Drawn in grey in the space left below the title.
        /// </summary>
        public string strDetailTip;

        public int nData;

        public object obj;
    }
    /// <summary>
    /// 子项带说明文本的自绘列表控件，颜色与字体取自Dsk4Cfg.CfgColor
    /// </summary>
    public class DetailListBox:DSK_CON.Base.DListBox
    {
        private  Brush m_bshItem;
        /// <summary>
        /// The title fonts are twice the configured size, bold, and the focus variant is also
        /// underlined; the detail font uses the configured size.
        /// </summary>
        private Font m_font,m_detailFont,m_fontFocus;
         StringFormat m_StringFormat = new StringFormat();
        public DetailListBox()
            : base()
        {
            this.DrawMode = DrawMode.OwnerDrawFixed;
            // OwnerDrawFixed gives every row this one height, so the title and description must
            // both fit in 64 pixels.
            this.ItemHeight = 16 * 4;
            m_bshItem = new SolidBrush(Dsk4Cfg.CfgColor.WinBackgroud);
            m_font = new Font(Dsk4Cfg.CfgColor.FontFamily, Dsk4Cfg.CfgColor.FontSize*2, FontStyle.Bold);
            m_fontFocus = new Font(Dsk4Cfg.CfgColor.FontFamily, Dsk4Cfg.CfgColor.FontSize * 2, FontStyle.Bold | FontStyle.Underline);
            m_detailFont = new Font(Dsk4Cfg.CfgColor.FontFamily, Dsk4Cfg.CfgColor.FontSize );
            
        }
        protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
        {
            Rectangle rc = e.Bounds;
            Graphics g = e.Graphics;
            // Selection decides both the background style and whether the underlined title font is
            // used.
            bool bSelect = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
            DrawItemBackGround(g, rc, bSelect);

            // Index is -1 when there is no item to draw; then only the background is painted.
            if (e.Index != -1)
            {
                Font fontTemp=m_font;
                if(bSelect)
                {
                    fontTemp = m_fontFocus;
                }
                // The cast throws if an entry in Items is not a DetailListItem.
                DetailListItem listItem = (DetailListItem)Items[e.Index];
                //左上角写文本
                SizeF sizet = g.MeasureString(listItem.strName, fontTemp);
                // The title box has a 1-pixel inset and is sized to the measured text, so the
                // description can start right at its bottom edge.
                RectangleF rcF1 = new RectangleF(rc.X + 1, rc.Y + 1, sizet.Width, sizet.Height);
                g.DrawString(listItem.strName, fontTemp, Brushes.Black, rcF1, m_StringFormat);
                //中部写说明文本
                RectangleF rcF = new RectangleF(rc.X + 1, rcF1.Bottom, rc.Width, rc.Height - rcF1.Height - 1);
                // The description gets the rest of the row. For example, a 64-pixel row whose
                // title measures 20 pixels high leaves a box starting 21 pixels down and 43 pixels
                // tall.
                g.DrawString(listItem.strDetailTip, m_detailFont, Brushes.LightSlateGray, rcF, m_StringFormat);
                
            }


        }
        /// <summary>
        /// 绘制每个子项背景，参数bSelect为是否是选中状态
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rcbound"></param>
        /// <param name="bSelect"></param>
        protected void DrawItemBackGround(Graphics g, Rectangle rcbound, bool bSelect)
        {
            // A selected row is filled with SelectTabColor and framed by a border shrunk by 1
            // pixel so the right and bottom edges fall inside the row. The brush and pen are made
            // per call and disposed here.
            if (bSelect)
            {
                SolidBrush solidbrush = new SolidBrush(Dsk4Cfg.CfgColor.SelectTabColor);
                g.FillRectangle(solidbrush, rcbound);
                Rectangle rcborder = rcbound;
                rcborder.Height = rcborder.Height - 1;
                rcborder.Width = rcborder.Width - 1;
                Pen penOption;
                penOption = new Pen(Dsk4Cfg.CfgColor.ControlBorderColor);
                g.DrawRectangle(penOption, rcborder);
                solidbrush.Dispose();
                penOption.Dispose();
            }
            else
            {              
                // An unselected row is white with a light grey separator along its bottom pixel
                // row.
                g.FillRectangle(Brushes.White, rcbound);  
                g.DrawLine(Pens.LightGray, rcbound.X, rcbound.Bottom - 1, rcbound.Right - 1, rcbound.Bottom - 1);               
            }
        }
     

    }
}
