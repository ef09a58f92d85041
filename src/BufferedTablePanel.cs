/*
 * Table layout panel that paints through a double buffer and keeps its horizontal scroll bar
 * disabled and hidden, leaving only vertical scrolling.
 */
using System.Windows.Forms;

namespace AliasEditor
{
    public class BufferedTablePanel : TableLayoutPanel
    {
        private System.ComponentModel.IContainer components;

        public BufferedTablePanel()
        {
            this.DoubleBuffered = true;
            base.HorizontalScroll.Enabled = false;
            base.HorizontalScroll.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
