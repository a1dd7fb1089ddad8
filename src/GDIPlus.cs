/*
 * Static drawing helpers. One builds a rounded-rectangle GraphicsPath, three map WinForms
 * alignment enums to StringAlignment for use in a StringFormat, and the rest fill triangle arrows
 * sized from the target rectangle. A shared public corner-radius value is also kept here.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
namespace DSK_CON
{
    public class GDIPlus
    {
        /// <summary>
        ///  绘制圆角的矩形路径
        /// </summary>
        /// <param name="x">窗体x坐标.</param>
        /// <param name="y">窗体y坐标</param>
        /// <param name="width">宽度.</param>
        /// <param name="height">高度</param>
        /// <param name="cornerradius">圆角度</param>
        /// <returns>路径对象.</returns>
        public static GraphicsPath CreateRoundRectPath(int x, int y, int width, int height, int cornerradius)
        {
            // The path is four quarter-circle arcs of diameter 2*cornerradius, going clockwise
            // from the top left. GDI+ joins each new arc or line to the previous end point, so the
            // outline stays continuous. For example, x=0, y=0, width=100, height=40 and radius 5
            // put the arc boxes at (0,0), (90,0), (90,30) and (0,30), each 10x10.
            GraphicsPath pRet = new GraphicsPath();
            //左上 
            pRet.AddArc(x, y, cornerradius * 2, cornerradius * 2, 180, 90);
            //上线
            pRet.AddLine(x + cornerradius, y, x + width - (cornerradius * 2), y);
            //右上
            pRet.AddArc(x + width - (cornerradius * 2), y, cornerradius * 2, cornerradius * 2, 270, 90);
            //右线
            pRet.AddLine(x + width, y + (cornerradius * 2), x + width, y + height - (cornerradius * 2));

            //右下
            pRet.AddArc(x + width - (cornerradius * 2), y + height - (cornerradius * 2),
                cornerradius * 2, cornerradius * 2, 0, 90);
            //下线
            pRet.AddLine(x + width - (cornerradius * 2), y + height, x + (cornerradius * 2), y + height);
            //左下                                                        
            pRet.AddArc(x, y + height - (cornerradius * 2), cornerradius * 2, cornerradius * 2, 90, 90);
            //左线
            pRet.AddLine(x, y + height - (cornerradius * 2), x, y + (cornerradius * 2));
            // This closes the last segment back to the first arc's start, so the path can be
            // filled or used as a region.
            pRet.CloseAllFigures();
            return pRet;
        }
        /// <summary>
        /// 文本对齐方式转成GDI+的文本对齐方式
        /// </summary>
        /// <param name="alignsrc"></param>
        /// <returns></returns>    
        public static StringAlignment ListViewAlignToGDI(HorizontalAlignment alignsrc)
        {
            // Right maps to Far and Center to Center; Left and any other value map to Near.
            switch (alignsrc)
            {
                case HorizontalAlignment.Right:
                    return StringAlignment.Far;
                case HorizontalAlignment.Center:
                    return StringAlignment.Center;
                default:
                case HorizontalAlignment.Left:
                    return StringAlignment.Near;
            }

        }
        /// <summary>
        /// 文本对齐方式转成GDI+的文本对齐方式
        /// </summary>
        /// <param name="alignsrc"></param>
        /// <returns></returns>    
        public static StringAlignment DataGridAlignToGDI(DataGridViewContentAlignment alignsrc)
        {
            // Horizontal mapping for StringFormat.Alignment: each Left value maps to Near, each
            // Center value to Center and each Right value to Far. NotSet and any other value fall
            // to Near.
            switch (alignsrc)
            {
                default:
                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.BottomLeft:
                    return StringAlignment.Near;
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.BottomCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                    return StringAlignment.Center;
                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.BottomRight:
                case DataGridViewContentAlignment.MiddleRight:
                    return StringAlignment.Far;

            }

        }
        /// <summary>
        /// 文本对齐方式转成GDI+的文本对齐方式
        /// </summary>
        /// <param name="alignsrc"></param>
        /// <returns></returns>    
        public static StringAlignment DataGridLineAlignToGDI(DataGridViewContentAlignment alignsrc)
        {
            // Vertical mapping for StringFormat.LineAlignment: the Top row maps to Near, the
            // Middle row to Center and the Bottom row to Far; any other value falls to Near.
            switch (alignsrc)
            {
                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.TopRight:
                default:
                    return StringAlignment.Near;
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.MiddleCenter:
                    return StringAlignment.Center;
                case DataGridViewContentAlignment.BottomLeft:
                case DataGridViewContentAlignment.BottomCenter:
                case DataGridViewContentAlignment.BottomRight:
                    return StringAlignment.Far;

            }

        }
        /// <summary>
        /// 绘制一个x＝2,width=7的向右箭头
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rcF">区域矩形，区域如果是正方形，width最好是7的整数</param>
        /// <param name="pBsh"></param>
        public static void DrawArrowRright(Graphics g, RectangleF rcF, Brush pBsh)
        {
            // The rectangle's width sets the arrow size: the tip sits that far to the right, and
            // the triangle is twice that tall, centred vertically. Values are truncated to int
            // first. For example, (0,0,7,20) gives the points (0,3), (7,10) and (0,17).
            Point[] points = new Point[3];
            int nWidth = (int)rcF.Width;
            points[0].X = (int)rcF.X;
            points[0].Y = (int)(rcF.Y + (rcF.Height - nWidth * 2) / 2);
            points[1].X = points[0].X + nWidth;
            points[1].Y = points[0].Y + nWidth;
            points[2].X = points[0].X;
            points[2].Y = points[0].Y + nWidth * 2;
            g.FillPolygon(pBsh, points);
        }
        /// <summary>
        /// 绘制一个x＝2,width=7的向右箭头
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rc">区域矩形，区域如果是正方形，width最好是7的整数</param>
        /// <param name="pBsh"></param>
        public static void DrawArrowRright(Graphics g, Rectangle rc, Brush pBsh)
        {
            // Integer version of the same shape; integer division rounds an odd leftover height
            // down when centring.
            Point[] points = new Point[3];
            int nWidth = rc.Width;
            points[0].X = rc.X;
            points[0].Y = rc.Y + (rc.Height - nWidth * 2) / 2;
            points[1].X = points[0].X + nWidth;
            points[1].Y = points[0].Y + nWidth;
            points[2].X = points[0].X;
            points[2].Y = points[0].Y + nWidth * 2;
            g.FillPolygon(pBsh, points);
        }
        /// <summary>
        /// 绘制一个x＝2,width=7的向下箭头
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rc">区域矩形，区域如果是正方形，width最好是7的整数</param>
        /// <param name="pBsh"></param>
        public static void DrawArrowDown(Graphics g, Rectangle rc, Brush pBsh)
        {
            Point[] points = new Point[3];
            // Half the height sets the size. The base is twice that value, so the triangle spans
            // the full height in width, centred across the rectangle.
            int nWidth = rc.Height / 2;
            // The point sits at the bottom, so the arrow points down, and only the top half of the
            // rectangle is used. For example, (0,0,20,10) gives the points (5,0), (10,5) and
            // (15,0).
            points[0].Y = rc.Y;
            points[0].X = rc.X + (rc.Width - nWidth * 2) / 2;
            points[1].Y = points[0].Y + nWidth;
            points[1].X = points[0].X + nWidth;
            points[2].Y = points[0].Y ;
            points[2].X = points[0].X + nWidth * 2;
            g.FillPolygon(pBsh, points);
        }
        /// <summary>
        /// Mirror of DrawArrowDown: the base lies at half height and the tip at the top. For
        /// example, (0,0,20,10) gives the points (5,5), (10,0) and (15,5).
        /// </summary>
        public static void DrawArrowUp(Graphics g, Rectangle rc, Brush pBsh)
        {
            Point[] points = new Point[3];
            int nWidth = rc.Height / 2;
            points[0].Y = rc.Y+nWidth;
            points[0].X = rc.X + (rc.Width - nWidth * 2) / 2;
            points[1].Y = rc.Y;
            points[1].X = points[0].X + nWidth;
            points[2].Y = rc.Y+nWidth;
            points[2].X = points[0].X + nWidth * 2;
            g.FillPolygon(pBsh, points);
        }
        /// <summary>
        /// A writable static shared by every user of this class, so changing it affects all of
        /// them.
        /// </summary>
        public static int g_nRoundCorner = 5;
 
    }
}
