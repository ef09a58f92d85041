/*
 * Draws its own tab headers: the selected tab's title in bold, the others in the control's normal
 * font, and a small cross on every tab after the first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AliasEditor
{
    public class OwnerDrawTabControl: TabControl
    {
        public OwnerDrawTabControl()
        {
            // OwnerDrawFixed makes the control call OnDrawItem for each tab, and the horizontal
            // padding of 20 widens each tab so the cross has room beside the title.
            DrawMode = TabDrawMode.OwnerDrawFixed;
            Padding = new Point(20, 5);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle tabRect = e.Bounds;
            tabRect = GetTabRect(e.Index);
            tabRect.Offset(2, 2);
            Brush brush = new SolidBrush(Color.Black);
            string tabTitle = TabPages[e.Index].Text;

            // Selected tabpage
            if (e.Index == SelectedIndex)
            {
                Font tabFont = new Font(Font, FontStyle.Bold);

                e.Graphics.DrawString(tabTitle, tabFont, brush, new PointF(tabRect.X, tabRect.Y));
                tabFont.Dispose();
            }
            // Normal tabpage
            else
            {
                Font tabFont = Font;
                e.Graphics.DrawString(tabTitle, tabFont, brush, new PointF(tabRect.X, tabRect.Y));

            }

            if (e.Index != 0)
            {
                // Draw x letter            
                Pen pen = new Pen(brush, 2);
                // The two strokes form an 8 by 8 cross near the right edge. For a shifted
                // rectangle with Right 120 and Y 4, they span x 107 to 115 and y 4 to 12.
                e.Graphics.DrawLine(pen, tabRect.Right - 13, tabRect.Y, tabRect.Right - 5, tabRect.Y + 8);
                e.Graphics.DrawLine(pen, tabRect.Right - 5, tabRect.Y, tabRect.Right -13, tabRect.Y + 8);
                pen.Dispose();
            }
            brush.Dispose();
        }

    }

}
