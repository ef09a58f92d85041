/*
 * Displays a shared collection of log entries as an HTML page in a WebBrowser control, with
 * toolbar buttons to toggle live capture and to clear the log. Changes to the entries collection,
 * F5, and the toolbar and context-menu actions all lead to RenderLog. RenderLog takes a snapshot
 * of the entries, escapes each formatted line and replaces the whole browser document. Live
 * updates redraw only while IsCapturing is true, and RenderLog moves itself onto the UI thread, so
 * callers may run on any thread. When the user closes the form it is hidden rather than disposed,
 * and the window bounds are kept as a delimited string so they can be restored.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace AliasEditor
{
    /// <summary>
    /// Shows the logged data entries.
    /// </summary>
    public class LogViewerForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Backing field for IsCapturing; it starts false, so new entries are not drawn
        /// automatically until the toggle button is clicked.
        /// </summary>
        private bool csTerminalAutoScroll;
        /// <summary>
        /// When true, RenderLog lists entries in the reverse of the collection's order.
        /// </summary>
        private bool reverseScroll;
        private System.Windows.Forms.Timer refreshTimer;
        /// <summary>
        /// Holds X, Y, Width and Height joined by the StringTable 284 separator, in the order that
        /// RestoreWindowBounds reads them back.
        /// </summary>
        private string savedBounds;
        /// <summary>
        /// Reused for every render and cleared at its start, so it is only touched on the UI
        /// thread.
        /// </summary>
        private StringBuilder cHTMLBuilder = new StringBuilder();

        public LogViewerForm()
        {
            reverseScroll = false;
            InitializeComponent();
            // Replaces the caption set in InitializeComponent.
            this.Text = "Data Receiver";
            Load += Receiver_Load;
            Resize += Receiver_Resize;
            cBakTerminalBtn.Text = "Turn _Off";
            // The names and designer texts of these two buttons do not match their roles:
            // cDataLogCtrl clears the log and cBakTerminalBtn toggles capture.
            cDataLogCtrl.Click += ClearLog_Click;
            cBakTerminalBtn.Click += ToggleCapture_Click;
            // Turning off the browser's own menu lets the custom ContextMenuStrip appear, and
            // blocking drops keeps a dragged file from replacing the rendered log.
            cbWebTerm.IsWebBrowserContextMenuEnabled = false;
            cbWebTerm.AllowWebBrowserDrop = false;
            ToolStripMenuItem copyCurrentSelectedMenuItem = new ToolStripMenuItem("Copy");
            ToolStripMenuItem scrollTerminalToggle = new ToolStripMenuItem("Auto Scroll Terminal");
            copyCurrentSelectedMenuItem.Click += CopyCurrentSelectedMenuItem_Click;
            scrollTerminalToggle.Click += ScrollTerminalToggle_Click;
            cbBrowserMenuStrip.Items.Add(copyCurrentSelectedMenuItem);
            cbBrowserMenuStrip.Items.Add(scrollTerminalToggle);
            cbWebTerm.ContextMenuStrip = cbBrowserMenuStrip;
            // Every change to the shared entries collection calls Receiver_DataNewSentence,
            // possibly on a non-UI thread.
            DailyFileLog.GetEntries().CollectionChanged += Receiver_DataNewSentence;
            // The first render shows the existing entries even though capture is off.
            RenderLog();
        }

        /// <summary>
        /// When set, this replaces MessageBox.Show for the clear confirmation and receives the
        /// text, the caption and the buttons.
        /// </summary>
        internal static Func<string, string, MessageBoxButtons, DialogResult> ConfirmationDialogHandler { get; set; }

        /// <summary>
        /// Setting this also recolours and relabels the capture button, so the button always shows
        /// the current state.
        /// </summary>
        internal bool IsCapturing
        {
            get => csTerminalAutoScroll; set
            {
                csTerminalAutoScroll = value;
                if (csTerminalAutoScroll)
                {
                    cBakTerminalBtn.BackColor = System.Drawing.Color.LightGreen;
                    cBakTerminalBtn.Text = "AutoScroll On";
                }
                else
                {
                    cBakTerminalBtn.BackColor = System.Drawing.Color.LightGray;
                    cBakTerminalBtn.Text = "AutoScroll Off";
                }
            }
        }

        #region Datalog Window Handers

        private void Receiver_DataNewSentence(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Calling BeginInvoke on a disposed form would throw, so late events are dropped here.
            if (this.IsDisposed == true) return;
            if (this.InvokeRequired == true)
            {
                // BeginInvoke posts the call and returns at once, so the thread raising the event
                // is not blocked; the handler then runs again on the UI thread.
                this.BeginInvoke(new Action(() => Receiver_DataNewSentence(sender, e)));
                return;
            }

            // The event arguments are ignored: any change causes a full re-render.
            if (IsCapturing)
            {
                RenderLog();
            }
        }

        private void ScrollTerminalToggle_Click(object sender, EventArgs e)
        {
            reverseScroll = !reverseScroll;
            RenderLog();
        }

        private void CopyCurrentSelectedMenuItem_Click(object sender, EventArgs e)
        {
            if (cbWebTerm.Document != null)
            {
                // SelectAll runs first, so the whole rendered log is copied, not just the user's
                // selection; the render afterwards replaces the document.
                cbWebTerm.Document.ExecCommand("SelectAll", false, null);
                cbWebTerm.Document.ExecCommand("Copy", false, null);
            }
            RenderLog();
        }

        private void Receiver_Load(object sender, EventArgs e)
        {
            SaveWindowBounds();
        }

        /// <summary>
        /// Missing bounds leave the current size and put the form at (0,0); for example, the parts
        /// 10, 20, 300, 400 place it at (10,20) with a size of 300 by 400. A part that is not
        /// numeric makes int.Parse throw.
        /// </summary>
        internal void RestoreWindowBounds()
        {
            Point location = new Point(0, 0);
            Size size = Size;
            if (!string.IsNullOrWhiteSpace(savedBounds))
            {
                string[] parts = savedBounds.Split(new[] { StringTable.ReadString(284) }, StringSplitOptions.None);
                if (parts.Length >= 2)
                {
                    location = new Point(int.Parse(parts[0]), int.Parse(parts[1]));
                }
                if (parts.Length >= 4)
                {
                    size = new Size(int.Parse(parts[2]), int.Parse(parts[3]));
                }
            }
            Size = size;
            Location = location;
            WindowState = FormWindowState.Normal;
        }

        private void SaveWindowBounds()
        {
            Point location = Location;
            Size size = Size;
            // When the form is maximized or minimized, RestoreBounds supplies the normal-state
            // geometry, so that geometry is saved instead of the maximized or minimized one.
            if (WindowState != FormWindowState.Normal)
            {
                location = RestoreBounds.Location;
                size = RestoreBounds.Size;
            }
            savedBounds = string.Join(StringTable.ReadString(284), new object[] { location.X, location.Y, size.Width, size.Height });
        }

        private void Receiver_Resize(object sender, EventArgs e)
        {
            // Bounds are saved only on load and when the form is minimized; other resizes do not
            // update savedBounds.
            if (WindowState == FormWindowState.Minimized)
            {
                SaveWindowBounds();
            }
        }

        #endregion

        #region UI Handlers

        private void ToggleCapture_Click(object sender, EventArgs e)
        {
            if (IsCapturing)
            {
                IsCapturing = false;
            }
            else
            {
                IsCapturing = true;
            }
            RenderLog();
        }

        private void ClearLog_Click(object sender, EventArgs e)
        {
            // The method group MessageBox.Show matches the delegate's signature (text, caption,
            // buttons).
            var handler = ConfirmationDialogHandler ?? MessageBox.Show;
            if (handler("Clear Terminal_",
                Application.ProductName, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // Rendering explicitly makes the cleared view appear even while capture is off.
                DailyFileLog.ClearEntries();
                RenderLog();
            }
        }

        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped during the render, so a slow render cannot be overlapped by the
            // next tick.
            refreshTimer.Stop();
            if (IsCapturing)
            {
                RenderLog();
            }
            refreshTimer.Start();
        }

        private void Receiver_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so F5 reaches the form even when the
            // browser has focus.
            if (e.KeyData == Keys.F5)
            {
                RenderLog();
            }
        }

        void RecReceiver_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling a close started by the user keeps this instance and its collection
                // subscription alive so it can be shown again; closes for other reasons go ahead.
                this.Hide();
                e.Cancel = true;
            }
        }

        public void RenderLog()
        {
            if (this.IsDisposed == true) return;

            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(new Action(RenderLog));
                return;
            }

            try
            {
                // Copying into a list gives the loop a fixed set of entries even if the shared
                // collection changes during the render.
                List<LogEntry2> entriesCopy = new List<LogEntry2>(DailyFileLog.GetEntries());
                cHTMLBuilder.Clear();
                cHTMLBuilder.AppendLine(StringTable.ReadString(11575));
                List<LogEntry2> entriesToDisplay = null;
                if (reverseScroll)
                {
                    entriesToDisplay = entriesCopy.AsEnumerable().Reverse().ToList();
                }
                else
                {
                    entriesToDisplay = entriesCopy;
                }
                foreach (LogEntry2 item in entriesToDisplay)
                {
                    string lineClass = StringTable.ReadString(11688);
                    // The line's CSS class is picked by the first matching marker text in the
                    // Message; a message matching neither marker gets the default class.
                    if (item.Message.Contains(StringTable.ReadString(11699)))
                    {
                        lineClass = StringTable.ReadString(11708);
                    }
                    else if (item.Message.Contains(StringTable.ReadString(11715)))
                    {
                        lineClass = StringTable.ReadString(11724);
                    }
                    else
                    {
                        lineClass = StringTable.ReadString(11733);
                    }

                    string lineText = string.Format(EntryFormat.Columns, item.Time.ToShortDateString(), item.Time.ToShortTimeString(), item.Message, item.Source);
                    // Escape turns characters such as < and & into entities, so message text is
                    // shown as text and not read as markup.
                    string htmlString = StringTable.ReadString(11744) + lineClass + StringTable.ReadString(11783) + System.Security.SecurityElement.Escape(lineText) + StringTable.ReadString(11830);
                    cHTMLBuilder.AppendLine(htmlString);
                }
                cHTMLBuilder.AppendLine(StringTable.ReadString(11843));

                // Assigning DocumentText replaces the whole page each time; any exception raised
                // before this point leaves the previous page showing.
                cbWebTerm.DocumentText = cHTMLBuilder.ToString();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Moving the caret to the end with an empty selection makes the chosen colour apply only
        /// to the appended text; the colour is then reset to ForeColor so the newline and later
        /// text use the default colour.
        /// </summary>
        static void AppendRichText(RichTextBox a_tb, String a_st_Text, Color a_Color_Text)
        {
            a_tb.SelectionStart = a_tb.TextLength;
            a_tb.SelectionLength = 0;
            a_tb.SelectionColor = a_Color_Text;

            a_tb.AppendText(a_st_Text);
            a_tb.SelectionColor = a_tb.ForeColor;
            a_tb.AppendText(Environment.NewLine);
        }

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripContainer cDataLogContainer;
        private System.Windows.Forms.ToolStrip cWebTerminalControls;
        private System.Windows.Forms.ToolStripButton cBakTerminalBtn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton cDataLogCtrl;
        private System.Windows.Forms.WebBrowser cbWebTerm;
        private System.Windows.Forms.ContextMenuStrip cbBrowserMenuStrip;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released here, because disposing is false when the
            // finalizer calls this.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogViewerForm));
            this.cDataLogContainer = new System.Windows.Forms.ToolStripContainer();
            this.cWebTerminalControls = new System.Windows.Forms.ToolStrip();
            this.cBakTerminalBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cDataLogCtrl = new System.Windows.Forms.ToolStripButton();
            this.cbWebTerm = new System.Windows.Forms.WebBrowser();
            this.cbBrowserMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cDataLogContainer.ContentPanel.SuspendLayout();
            this.cDataLogContainer.TopToolStripPanel.SuspendLayout();
            this.cDataLogContainer.SuspendLayout();
            this.cWebTerminalControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // cDataLogContainer
            // 
            // 
            // cDataLogContainer.ContentPanel
            // 
            this.cDataLogContainer.ContentPanel.Controls.Add(this.cbWebTerm);
            this.cDataLogContainer.ContentPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cDataLogContainer.ContentPanel.Size = new System.Drawing.Size(386, 343);
            this.cDataLogContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cDataLogContainer.Location = new System.Drawing.Point(0, 0);
            this.cDataLogContainer.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cDataLogContainer.Name = "cDataLogContainer";
            this.cDataLogContainer.Size = new System.Drawing.Size(386, 368);
            this.cDataLogContainer.TabIndex = 0;
            this.cDataLogContainer.Text = "cDataLogContainer";
            // 
            // cDataLogContainer.TopToolStripPanel
            // 
            this.cDataLogContainer.TopToolStripPanel.Controls.Add(this.cWebTerminalControls);
            // 
            // cWebTerminalControls
            // 
            this.cWebTerminalControls.Dock = System.Windows.Forms.DockStyle.None;
            this.cWebTerminalControls.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.cWebTerminalControls.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cBakTerminalBtn,
            this.toolStripSeparator1,
            this.cDataLogCtrl});
            this.cWebTerminalControls.Location = new System.Drawing.Point(3, 0);
            this.cWebTerminalControls.Name = "cWebTerminalControls";
            this.cWebTerminalControls.Size = new System.Drawing.Size(106, 25);
            this.cWebTerminalControls.TabIndex = 0;
            // 
            // cBakTerminalBtn
            // 
            this.cBakTerminalBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.cBakTerminalBtn.Image = ((System.Drawing.Image)(resources.GetObject("cBakTerminalBtn.Image")));
            this.cBakTerminalBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cBakTerminalBtn.Name = "cBakTerminalBtn";
            this.cBakTerminalBtn.Size = new System.Drawing.Size(50, 22);
            this.cBakTerminalBtn.Text = "Clear Log";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // cDataLogCtrl
            // 
            this.cDataLogCtrl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.cDataLogCtrl.Image = ((System.Drawing.Image)(resources.GetObject("cDataLogCtrl.Image")));
            this.cDataLogCtrl.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cDataLogCtrl.Name = "cDataLogCtrl";
            this.cDataLogCtrl.Size = new System.Drawing.Size(38, 22);
            this.cDataLogCtrl.Text = "Toggle";
            // 
            // cbWebTerm
            // 
            this.cbWebTerm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbWebTerm.Location = new System.Drawing.Point(0, 0);
            this.cbWebTerm.MinimumSize = new System.Drawing.Size(20, 20);
            this.cbWebTerm.Name = "cbWebTerm";
            this.cbWebTerm.Size = new System.Drawing.Size(386, 343);
            this.cbWebTerm.TabIndex = 0;
            // 
            // cbBrowserMenuStrip
            // 
            this.cbBrowserMenuStrip.Name = "cbBrowserMenuStrip";
            this.cbBrowserMenuStrip.Size = new System.Drawing.Size(181, 26);
            // 
            // LogViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(386, 368);
            this.Controls.Add(this.cDataLogContainer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MinimumSize = new System.Drawing.Size(383, 383);
            this.Name = StringTable.ReadString(12187);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ReceiverCore";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RecReceiver_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Receiver_KeyDown);
            this.cDataLogContainer.ContentPanel.ResumeLayout(false);
            this.cDataLogContainer.TopToolStripPanel.ResumeLayout(false);
            this.cDataLogContainer.TopToolStripPanel.PerformLayout();
            this.cDataLogContainer.ResumeLayout(false);
            this.cDataLogContainer.PerformLayout();
            this.cWebTerminalControls.ResumeLayout(false);
            this.cWebTerminalControls.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
