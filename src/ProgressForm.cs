using System;
using System.Windows.Forms;

namespace AliasEditor
{
    /// <summary>
    /// Modal window shown while a long voice log conversion runs in the background. MainForm
    /// finds it by Name when the conversion ends and closes it.
    /// </summary>
    public class ProgressForm : Form
    {
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.ProgressBar progressBar;

        public ProgressForm()
        {
            InitializeComponent();
        }

        public bool ShowProgress
        {
            set { progressBar.Visible = value; }
        }

        public string Message
        {
            set { messageLabel.Text = value; }
        }

        /// <summary>
        /// MainForm hides the bar before it closes the window, so each new showing brings it back.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Only on showing; hiding leaves the bar as the caller set it.
            if (Visible)
                ShowProgress = true;
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// The Name comes from the string table, and MainForm finds the window by that Name, so
        /// both must use one entry.
        /// </summary>
        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(400, 50);
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(20, 60);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(360, 23);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 100);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.messageLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringTable.ReadString(30985);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Application.ProductName;
            this.ResumeLayout(false);
        }
    }
}
