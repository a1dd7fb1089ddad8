/*
 * Wraps an existing control in a panel that takes the control's place in its parent and paints a
 * solid border around it. SetSubControl copies the child's dock, anchor, position and size onto
 * the panel and swaps the panel into the parent. It then insets the child by the border width and
 * anchors it on all four sides, so the child stretches with the panel. ResizeRedraw makes the
 * border repaint whenever the size changes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dsk4Cfg;

namespace DSK_CON.Skin
{
    public class BorderPanel:UserControl
    {
        public BorderPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }
        public void SetSubControl(Control c)
        {
            Dock                = c.Dock;
            Anchor              = c.Anchor;
            
            Location            = c.Location;
            Size                = c.Size;
            // c must already belong to a parent's Controls, since the panel is added there.
            Control p           = c.Parent;
            p.Controls.Add(this);
            p.Controls.Remove(c);

            c.Dock              = DockStyle.None;
            c.Anchor            = AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Right|AnchorStyles.Bottom;
            c.Location          = new Point(CfgColor.ControlBorderWidth, CfgColor.ControlBorderWidth);
            // Width and Height are already the child's old size here, so the child shrinks by
            // ControlBorderWidth2 in each dimension to fit inside the border.
            c.Size              = new Size(Width - CfgColor.ControlBorderWidth2, Height - CfgColor.ControlBorderWidth2);
            Controls.Add(c);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The border follows the panel's outer edge, whatever part of it is being repainted.
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, CfgColor.ControlBorderColor, ButtonBorderStyle.Solid);
        }
    }
}
