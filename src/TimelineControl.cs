/*
 * Combines a log grid and a header with a session timer into one user control. Its clicks and
 * hovers become the control's own events, and it keeps a simple count-up clock. The constructor
 * builds the child controls through InitializeComponent, wires the grid, button and text box
 * handlers, and creates a 50 ms WinForms timer. Owners call ShowEntry to show the timer panel with
 * a name and limit, then StartTiming and StopTiming. Each tick reads the shared isRunning,
 * startTime and limit fields to refresh the elapsed box and to stop counting at a positive limit.
 * Button and grid clicks are only forwarded as PlayRequested, StopRequested, CellClicked and the
 * like, and the control itself does not start or stop timing on them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Threading;
using System.Collections.Generic;

namespace AliasEditor
{
	/// <summary>
	/// Timer ticks arrive through the WinForms message loop on the thread that owns the control,
	/// which is the same thread that runs the click and hover handlers below.
	/// </summary>
	public class TimelineControl : System.Windows.Forms.UserControl {

		/// <summary>
		/// Backing delegates for the public events below. Each is null until a handler is added,
		/// and the private handlers check for null before raising it.
		/// </summary>
		private System.EventHandler cellClicked;

		private System.EventHandler cellFormatting;

		private System.EventHandler cellRightClicked;

		private System.EventHandler entryAdded;

		private System.EventHandler stopRequested;

		private System.EventHandler playRequested;

		private System.EventHandler nextRequested;

		private System.EventHandler previousRequested;

		private System.Windows.Forms.MouseEventHandler valueDoubleClicked;

		/// <summary>
		/// Shared by StartTiming, StopTiming and RefreshTimer_Tick. A tick also clears it once a
		/// positive limit is passed, and the following tick then stops the timer.
		/// </summary>
		private bool isRunning;

		/// <summary>
		/// Started only by StartTiming. It is stopped by StopTiming, or by the first tick that
		/// finds isRunning false.
		/// </summary>
		private System.Windows.Forms.Timer refreshTimer;

		private System.Windows.Forms.ToolTip hoverToolTip;

		/// <summary>
		/// UTC moment of the last StartTiming call. Ticks take UtcNow minus this, so local time
		/// zone or daylight changes do not shift the count.
		/// </summary>
		private System.DateTime startTime;

		/// <summary>
		/// Last computed elapsed time. Once a positive limit is passed it is held at exactly that
		/// limit.
		/// </summary>
		private System.TimeSpan elapsed;

		/// <summary>
		/// Set by ShowEntry and zero until then. Ticks treat zero as no limit.
		/// </summary>
		private System.TimeSpan limit;

		private IContainer components; //required by designer

		private System.Windows.Forms.Panel headerPanel;
		private System.Windows.Forms.DataGridView logGrid;
		private System.Windows.Forms.TextBox primaryTextBox;
		private System.Windows.Forms.Label primaryLabel;
		private System.Windows.Forms.TextBox secondaryTextBox;
		private System.Windows.Forms.Label secondaryLabel;
		private System.Windows.Forms.ContextMenuStrip contextMenu;
		private System.Windows.Forms.ToolStripMenuItem viewSessionMenuItem;
		private System.Windows.Forms.ToolStripSeparator menuSeparator;
		private System.Windows.Forms.ToolStripMenuItem deleteSessionMenuItem;
		private System.Windows.Forms.Panel timerPanel;
		private System.Windows.Forms.Label timerLabel;
		private System.Windows.Forms.TextBox entryNameTextBox;
		private System.Windows.Forms.Button stopButton;
		private System.Windows.Forms.Button previousButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button playButton;
		private System.Windows.Forms.TextBox limitTextBox;
		private System.Windows.Forms.TextBox elapsedTextBox;

		/// <summary>
		/// Adds a handler without a lock. The loop reads the current delegate, builds the combined
		/// list, and swaps it in only if the field still holds what was read. If another thread
		/// changed it in between, CompareExchange returns the newer value and the loop retries with
		/// it, so no concurrent add is lost.
		/// </summary>
		public event System.EventHandler CellClicked {
			
			add
			{
				System.EventHandler event2 = this.cellClicked;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.cellClicked, value2, event3);
				}
				while (event2 != event3);
			}
			
			// Same retry loop using Delegate.Remove. Removing a handler that was never added
			// yields the same list, the swap succeeds, and the loop ends.
			remove
			{
				System.EventHandler event2 = this.cellClicked;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.cellClicked, value2, event3);
				}
				while (event2 != event3);
			}
		}

		/// <summary>
		/// Handlers receive the grid's DataGridViewCellFormattingEventArgs typed as EventArgs, and
		/// must cast it to change the cell's value or style.
		/// </summary>
		public event System.EventHandler CellFormatting {
			
			add
			{
				System.EventHandler event2 = this.cellFormatting;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.cellFormatting, value2, event3);
				}
				while (event2 != event3);
			}
			
			remove
			{
				System.EventHandler event2 = this.cellFormatting;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.cellFormatting, value2, event3);
				}
				while (event2 != event3);
			}
		}

		/// <summary>
		/// Raised only for right-button clicks on grid cells. The args are the grid's
		/// DataGridViewCellMouseEventArgs, and the sender is the grid.
		/// </summary>
		public event System.EventHandler CellRightClicked {
			
			add
			{
				System.EventHandler event2 = this.cellRightClicked;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.cellRightClicked, value2, event3);
				}
				while (event2 != event3);
			}
			
			remove
			{
				System.EventHandler event2 = this.cellRightClicked;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.cellRightClicked, value2, event3);
				}
				while (event2 != event3);
			}
		}

		public event System.EventHandler EntryAdded {
			
			add
			{
				System.EventHandler event2 = this.entryAdded;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.entryAdded, value2, event3);
				}
				while (event2 != event3);
			}
			
			remove
			{
				System.EventHandler event2 = this.entryAdded;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.entryAdded, value2, event3);
				}
				while (event2 != event3);
			}
		}

		public event System.EventHandler StopRequested {
			
			add
			{
				System.EventHandler event2 = this.stopRequested;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.stopRequested, value2, event3);
				}
				while (event2 != event3);
			}
			
			remove
			{
				System.EventHandler event2 = this.stopRequested;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.stopRequested, value2, event3);
				}
				while (event2 != event3);
			}
		}

		public event System.EventHandler PlayRequested {
			
			add
			{
				System.EventHandler event2 = this.playRequested;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.playRequested, value2, event3);
				}
				while (event2 != event3);
			}
			
			remove
			{
				System.EventHandler event2 = this.playRequested;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.playRequested, value2, event3);
				}
				while (event2 != event3);
			}
		}

		public event System.EventHandler NextRequested {
			
			add
			{
				System.EventHandler event2 = this.nextRequested;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.nextRequested, value2, event3);
				}
				while (event2 != event3);
			}
			
			remove
			{
				System.EventHandler event2 = this.nextRequested;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.nextRequested, value2, event3);
				}
				while (event2 != event3);
			}
		}

		public event System.EventHandler PreviousRequested {
			
			add
			{
				System.EventHandler event2 = this.previousRequested;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.previousRequested, value2, event3);
				}
				while (event2 != event3);
			}
			
			remove
			{
				System.EventHandler event2 = this.previousRequested;
				System.EventHandler event3;
				
				do
				{
					event3 = event2;
					System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.previousRequested, value2, event3);
				}
				while (event2 != event3);
			}
		}

		/// <summary>
		/// Raised on a double-click in the entry name box. The sender is that text box, not this
		/// control.
		/// </summary>
		public event System.Windows.Forms.MouseEventHandler ValueDoubleClicked {
			
			add
			{
				System.Windows.Forms.MouseEventHandler event2 = this.valueDoubleClicked;
				System.Windows.Forms.MouseEventHandler event3;
				
				do
				{
					event3 = event2;
					System.Windows.Forms.MouseEventHandler value2 = (System.Windows.Forms.MouseEventHandler)System.Delegate.Combine(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.Windows.Forms.MouseEventHandler>(ref this.valueDoubleClicked, value2, event3);
				}
				while (event2 != event3);
			}
			
			remove
			{
				System.Windows.Forms.MouseEventHandler event2 = this.valueDoubleClicked;
				System.Windows.Forms.MouseEventHandler event3;
				
				do
				{
					event3 = event2;
					System.Windows.Forms.MouseEventHandler value2 = (System.Windows.Forms.MouseEventHandler)System.Delegate.Remove(event3, value);
					event2 = System.Threading.Interlocked.CompareExchange<System.Windows.Forms.MouseEventHandler>(ref this.valueDoubleClicked, value2, event3);
				}
				while (event2 != event3);
			}
		}
		/// <summary>
		/// The primary and secondary boxes are created disabled, so their text changes only through
		/// these properties or SetHeader.
		/// </summary>
		public string PrimaryText {
			get {
				return this.primaryTextBox.Text;
			}
			set {
				this.primaryTextBox.Text = value;
			}
		}

		public string SecondaryText {
			get {
				return this.secondaryTextBox.Text;
			}
			set {
				this.secondaryTextBox.Text = value;
			}
		}

		public System.Windows.Forms.DataGridView EntryGrid {
			get {
				return this.logGrid;
			}
			// Only the field is replaced. The constructor's CellFormatting and CellMouseClick
			// handlers stay on the grid InitializeComponent made, and that grid stays in Controls.
			set {
				this.logGrid = value;
			}
		}

		public TimelineControl() {

			// Must run first: every control field used below is created there.
			this.InitializeComponent();
			logGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			// Keeps the grid from showing the blank new-row line, so every row comes from the
			// owner.
			logGrid.AllowUserToAddRows = false;
			isRunning = false;
			startTime = new DateTime();
			this.logGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.LogGrid_CellFormatting);
			this.logGrid.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.LogGrid_CellMouseClick);
			// Stays hidden until ShowEntry or SetDetailsVisible(true) shows it.
			this.timerPanel.Visible = false;
			this.deleteSessionMenuItem.Click += new System.EventHandler(this.DeleteSessionMenuItem_Click);
			this.stopButton.Click += new System.EventHandler(this.StopButton_Click);
			// Each Tag set here holds the tooltip text that the hover handlers read.
			this.stopButton.Tag = "Stop ILM Timer";
			this.stopButton.MouseHover += new System.EventHandler(this.Button_MouseHover);
			this.nextButton.Click += new System.EventHandler(this.NextButton_Click);
			this.nextButton.Tag = "Fast Forward ILM Log";
			this.nextButton.MouseHover += new System.EventHandler(this.Button_MouseHover);
			this.previousButton.Click += new System.EventHandler(this.PreviousButton_Click);
			this.previousButton.Tag = "Rewind ILM Log";
			this.previousButton.MouseHover += new System.EventHandler(this.Button_MouseHover);
			this.playButton.Click += new System.EventHandler(this.PlayButton_Click);
			this.playButton.Tag = "Start ILM Timer";
			this.playButton.MouseHover += new System.EventHandler(this.Button_MouseHover);
			this.playButton.BackColor = System.Drawing.Color.LightGray;
			this.entryNameTextBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.EntryNameTextBox_MouseDoubleClick);
			this.entryNameTextBox.Tag = "Name of activy associated with this timing session (optional)";
			this.entryNameTextBox.MouseHover += new System.EventHandler(this.TextBox_MouseHover);
			this.limitTextBox.Tag = "Time that has elapsed since you started this timing session";
			this.limitTextBox.MouseHover += new System.EventHandler(this.TextBox_MouseHover);
			this.elapsedTextBox.Tag = "Time that has elapsed since you started the ILM Timer";
			this.elapsedTextBox.MouseHover += new System.EventHandler(this.TextBox_MouseHover);
			this.refreshTimer = new System.Windows.Forms.Timer();
			// At 50 ms the seconds display changes within about a twentieth of a second of the
			// real second.
			this.refreshTimer.Interval = 50;
			this.refreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
		}

		/// <summary>
		/// Example with a five-minute limit: a tick at 00:04:59.990 shows 00:04:59. A tick at
		/// 00:05:00.040 is past the limit, so elapsed is clamped to 00:05:00, shown, and isRunning
		/// is cleared. The next tick takes the else branch and stops the timer.
		/// </summary>
		private void RefreshTimer_Tick(object sender, System.EventArgs e) {

			if (isRunning) {
				this.elapsed = System.DateTime.UtcNow - this.startTime;
				// A limit of zero or less, which ShowEntry leaves out of the limit box, means no
				// limit, so such a session keeps counting up.
				if (this.limit.TotalMilliseconds <= 0 || this.elapsed <= this.limit) {
					// The hh specifier shows only the hours part, so 25 hours displays as
					// 01:00:00.
					this.elapsedTextBox.Text = this.elapsed.ToString("hh\\:mm\\:ss");
				} else {
					this.elapsed = this.limit;
					this.elapsedTextBox.Text = this.elapsed.ToString("hh\\:mm\\:ss");
					this.isRunning = false;
				}
			} else {
				// The timer is not stopped in the clamping branch above, so it always runs one
				// idle tick after counting ends.
				this.refreshTimer.Stop();
			}
		}

		private void EntryNameTextBox_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e) {

			if (valueDoubleClicked != null) {
				valueDoubleClicked(sender, e);
			}
		}

		private void Button_MouseHover(object sender, System.EventArgs e) {

			// One ToolTip, made on the first hover and kept in components, serves every hover.
			System.Windows.Forms.ToolTip toolTip = hoverToolTip ?? (hoverToolTip = new System.Windows.Forms.ToolTip(this.components));
			// This handler is attached only to the four buttons, so the cast holds.
			// Convert.ToString turns a null Tag into empty text.
			System.Windows.Forms.Button button = (System.Windows.Forms.Button)sender;
			toolTip.SetToolTip(button, Convert.ToString(button.Tag));
		}

		private void TextBox_MouseHover(object sender, System.EventArgs e) {

			System.Windows.Forms.ToolTip toolTip = hoverToolTip ?? (hoverToolTip = new System.Windows.Forms.ToolTip(this.components));
			System.Windows.Forms.TextBox textBox = (System.Windows.Forms.TextBox)sender;
			toolTip.SetToolTip(textBox, Convert.ToString(textBox.Tag));
		}

		/// <summary>
		/// Only raises PlayRequested. Whoever handles it decides whether to call StartTiming or
		/// SetPlayHighlight.
		/// </summary>
		private void PlayButton_Click(object sender, System.EventArgs e) {

			if (playRequested != null) {
				playRequested(sender, e);
			}
		}

		private void PreviousButton_Click(object sender, System.EventArgs e) {

			if (previousRequested != null) {
				previousRequested(sender, e);
			}
		}

		private void NextButton_Click(object sender, System.EventArgs e) {

			if (nextRequested != null) {
				nextRequested(sender, e);
			}
		}

		/// <summary>
		/// Keeps the width and shrinks the height to 10 pixels. The grid is docked Fill, so it
		/// grows into the freed space.
		/// </summary>
		internal void CollapseHeader() {

			headerPanel.Size = new Size(headerPanel.Width, 10);
		}

		/// <summary>
		/// Hiding does not move other controls; they keep their fixed Locations inside the header
		/// panel.
		/// </summary>
		public void HideSecondaryRow() {

			secondaryTextBox.Visible = false;
			secondaryLabel.Visible = false;
		}

		public void HidePrimaryRow() {

			primaryTextBox.Visible = false;
			primaryLabel.Visible = false;
		}

		public void SetHeader(string labelText, string valueText) {//Change texts of label 'Duration' and value of text field 

			primaryLabel.Text = labelText;
			primaryTextBox.Text = valueText;
		}

		/// <summary>
		/// Toggles the same panel that ShowEntry makes visible, without touching its contents or
		/// the timer.
		/// </summary>
		internal void SetDetailsVisible(bool visible) {

			this.timerPanel.Visible = visible;
		}

		internal System.TimeSpan GetLimit() {
			
			return this.limit;
		}

		internal bool IsRunning() {

			return this.isRunning;
		}

		/// <summary>
		/// Returns the argument it was given. false restores the LightGray that the constructor
		/// sets.
		/// </summary>
		internal bool SetPlayHighlight(bool highlight) {

			bool highlighted = false;
			if (highlight) {
				this.playButton.BackColor = System.Drawing.Color.IndianRed;
				highlighted = true;
			} else {
				this.playButton.BackColor = System.Drawing.Color.LightGray;
				highlighted = false;
			}
			return highlighted;
		}

		/// <summary>
		/// Does not change isRunning or the timer. A session already counting keeps its startTime,
		/// but its next tick clears the elapsed box's fresh blank and clamps against the new limit.
		/// With hh, a limit of 1 day 2 hours shows as 02:00:00.
		/// </summary>
		internal void ShowEntry(string name, System.TimeSpan entryLimit) {
			//Show elements of the timing session
			this.timerPanel.Visible = true;
			this.entryNameTextBox.Text = name;
			this.elapsedTextBox.Text = "";
			// Only a positive limit is written out; zero or negative leaves the box empty. The
			// limit is stored either way, and RefreshTimer_Tick clamps against a positive one.
			if (entryLimit.TotalMilliseconds > 0) {
				this.limitTextBox.Text = entryLimit.ToString("hh\\:mm\\:ss");
			} else {
				this.limitTextBox.Text = "";
			}
			this.limit = entryLimit;
		}

		/// <summary>
		/// Calling this again while running restarts the count from now.
		/// </summary>
		internal void StartTiming() {//Start ILM Timer

			isRunning = true;
			startTime = System.DateTime.UtcNow;//Start time
			// Taken from a second UtcNow read, so the value is a tiny span and the box shows
			// 00:00:00 before the first tick.
			elapsed = System.DateTime.UtcNow - startTime;
			this.elapsedTextBox.Text = elapsed.ToString("hh\\:mm\\:ss");
			refreshTimer.Start();
		}

		/// <summary>
		/// The elapsed box and field keep their last values, so the stopped time stays visible.
		/// </summary>
		internal void StopTiming() {//Stop ILM Timer

			refreshTimer.Stop();
			isRunning = false;
		}

		internal string GetEntryName() {

			return this.entryNameTextBox.Text;
		}

		/// <summary>
		/// While timing runs, the next tick overwrites this text within 50 ms.
		/// </summary>
		internal void SetElapsedText(string text) {

			this.elapsedTextBox.Text = text;
		}

		private void DeleteSessionMenuItem_Click(object sender, System.EventArgs e) {
		}

		private void StopButton_Click(object sender, System.EventArgs e) {

			if (stopRequested != null) {
				stopRequested(sender, e);
			}
		}

		/// <summary>
		/// Any button other than right, including middle, counts as a plain click and raises
		/// CellClicked.
		/// </summary>
		private void LogGrid_CellMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e) {

			if (e.Button == System.Windows.Forms.MouseButtons.Right) {
				if (cellRightClicked != null) {
					cellRightClicked(sender, e);
				}
			} else {
				if (cellClicked != null) {
					cellClicked(sender, e);
				}
			}
		}

		/// <summary>
		/// Forwards every formatting call from the grid. This runs for each cell paint, so handlers
		/// should stay cheap.
		/// </summary>
		private void LogGrid_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e) {

			if (cellFormatting != null) {
				cellFormatting(sender, e);
			}
		}

		/// <summary>
		/// The components container and refreshTimer, created outside it, are disposed here.
		/// </summary>
		protected override void Dispose(bool disposing) {

			// The hover ToolTip was created with components as its container, so it is disposed
			// along with components.
			if (disposing) {
				refreshTimer.Dispose();
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out all child controls inside SuspendLayout and ResumeLayout, so the
		/// layout is computed once at the end. The constructor calls it before touching any
		/// control.
		/// </summary>
		private void InitializeComponent() {//Required by designer

			this.components = new System.ComponentModel.Container();
			this.headerPanel = new System.Windows.Forms.Panel();
			this.limitTextBox = new System.Windows.Forms.TextBox();
			this.elapsedTextBox = new System.Windows.Forms.TextBox();
			this.logGrid = new System.Windows.Forms.DataGridView();
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.viewSessionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.deleteSessionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.timerLabel = new System.Windows.Forms.Label();
			this.entryNameTextBox = new System.Windows.Forms.TextBox();
			this.secondaryLabel = new System.Windows.Forms.Label();
			this.primaryTextBox = new System.Windows.Forms.TextBox();
			this.primaryLabel = new System.Windows.Forms.Label();
			this.secondaryTextBox = new System.Windows.Forms.TextBox();
			this.timerPanel = new System.Windows.Forms.Panel();
			this.previousButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.playButton = new System.Windows.Forms.Button();
			this.stopButton = new System.Windows.Forms.Button();
			this.headerPanel.SuspendLayout();
			this.timerPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.logGrid)).BeginInit();
			this.contextMenu.SuspendLayout();
			this.SuspendLayout();
			//
			//headerPanel
			//
			this.headerPanel.Controls.Add(this.timerPanel);
			this.headerPanel.Controls.Add(this.secondaryTextBox);
			this.headerPanel.Controls.Add(this.secondaryLabel);
			this.headerPanel.Controls.Add(this.primaryTextBox);
			this.headerPanel.Controls.Add(this.primaryLabel);
			this.headerPanel.Dock = DockStyle.Top;
			this.headerPanel.Location = new System.Drawing.Point(0, 0);
			this.headerPanel.Margin = new Padding(2);
			this.headerPanel.Name = "pnlLui";
			this.headerPanel.Size = new System.Drawing.Size(650, 88);
			this.headerPanel.TabIndex = 0;
			//
			//limitTextBox
			//
			this.limitTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.limitTextBox.Location = new System.Drawing.Point(293, 47);
			this.limitTextBox.Name = "txtELD";
			this.limitTextBox.ReadOnly = true;
			this.limitTextBox.Size = new System.Drawing.Size(57, 20);
			this.limitTextBox.TabIndex = 10;
			this.limitTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			//
			//elapsedTextBox
			//
			this.elapsedTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.elapsedTextBox.Location = new System.Drawing.Point(210, 47);
			this.elapsedTextBox.Name = "textBox1";
			this.elapsedTextBox.ReadOnly = true;
			this.elapsedTextBox.Size = new System.Drawing.Size(59, 20);
			this.elapsedTextBox.TabIndex = 9;
			this.elapsedTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			//
			//logGrid
			//
			this.logGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.logGrid.Dock = DockStyle.Fill;
			this.logGrid.Location = new System.Drawing.Point(0, 88);
			this.logGrid.Margin = new Padding(2);
			this.logGrid.Name = "dgvLog";
			this.logGrid.RowTemplate.Height = 33;
			this.logGrid.Size = new System.Drawing.Size(650, 87);
			this.logGrid.TabIndex = 1;
			this.logGrid.TabStop = false;
			//
			//contextMenu
			//
			this.contextMenu.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.viewSessionMenuItem, this.menuSeparator, this.deleteSessionMenuItem});
			this.contextMenu.Name = "cmsLui";
			this.contextMenu.Size = new System.Drawing.Size(143, 54);
			//
			//viewSessionMenuItem
			//
			this.viewSessionMenuItem.Name = "viewSessionMenuItem";
			this.viewSessionMenuItem.Size = new System.Drawing.Size(142, 22);
			this.viewSessionMenuItem.Text = "View session";
			//
			//menuSeparator
			//
			this.menuSeparator.Name = StringTable.ReadString(12017);
			this.menuSeparator.Size = new System.Drawing.Size(139, 6);
			//
			//deleteSessionMenuItem
			//
			this.deleteSessionMenuItem.Name = "deleteSessionMenuItem";
			this.deleteSessionMenuItem.Size = new System.Drawing.Size(142, 22);
			this.deleteSessionMenuItem.Text = "Delete session";
			//
			//timerLabel
			//
			this.timerLabel.AutoSize = true;
			this.timerLabel.Font = new System.Drawing.Font("Helvetica", 7.875f, FontStyle.Bold, GraphicsUnit.Point, Convert.ToByte((0)));
			this.timerLabel.Location = new Point(207, 6);
			this.timerLabel.Margin = new Padding(2, 0, 2, 0);
			this.timerLabel.Name = "lblLogger";
			this.timerLabel.Size = new System.Drawing.Size(101, 13);
			this.timerLabel.TabIndex = 0;
			this.timerLabel.Text = "Session Timer";
			//
			//entryNameTextBox
			//
			this.entryNameTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.entryNameTextBox.Location = new System.Drawing.Point(210, 21);
			this.entryNameTextBox.Margin = new Padding(2);
			this.entryNameTextBox.Name = "txtForce";
			this.entryNameTextBox.ReadOnly = true;
			this.entryNameTextBox.Size = new System.Drawing.Size(141, 20);
			this.entryNameTextBox.TabIndex = 8;
			this.entryNameTextBox.TabStop = false;
			//
			//secondaryLabel
			//
			this.secondaryLabel.AutoSize = true;
			this.secondaryLabel.Font = new System.Drawing.Font("Helvetica", 7.875f, FontStyle.Bold, GraphicsUnit.Point, Convert.ToByte((0)));
			this.secondaryLabel.Location = new Point(40, 37);
			this.secondaryLabel.Margin = new Padding(2, 0, 2, 0);
			this.secondaryLabel.Name = "lblLui";
			this.secondaryLabel.Size = new System.Drawing.Size(31, 13);
			this.secondaryLabel.TabIndex = 0;
			this.secondaryLabel.Text = "LUI";
			//
			//primaryTextBox
			//
			this.primaryTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.primaryTextBox.Enabled = false;
			this.primaryTextBox.Font = new System.Drawing.Font("Helvetica", 8f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte((0)));
			this.primaryTextBox.Location = new System.Drawing.Point(79, 9);
			this.primaryTextBox.Margin = new Padding(2);
			this.primaryTextBox.Name = "txtTime";
			this.primaryTextBox.Size = new System.Drawing.Size(88, 20);
			this.primaryTextBox.TabIndex = 2;
			this.primaryTextBox.TabStop = false;
			//
			//primaryLabel
			//
			this.primaryLabel.AutoSize = true;
			this.primaryLabel.Font = new System.Drawing.Font("Helvetica", 7.875f, FontStyle.Bold, GraphicsUnit.Point, Convert.ToByte((0)));
			this.primaryLabel.Location = new Point(2, 9);
			this.primaryLabel.Margin = new Padding(2, 0, 2, 0);
			this.primaryLabel.Name = "lblDuration";
			this.primaryLabel.Size = new System.Drawing.Size(73, 13);
			this.primaryLabel.TabIndex = 0;
			this.primaryLabel.Text = "Duration";
			//
			//secondaryTextBox
			//
			this.secondaryTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.secondaryTextBox.Enabled = false;
			this.secondaryTextBox.Font = new System.Drawing.Font("Helvetica", 8f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte((0)));
			this.secondaryTextBox.Location = new System.Drawing.Point(79, 35);
			this.secondaryTextBox.Margin = new Padding(2);
			this.secondaryTextBox.Name = "txtLui";
			this.secondaryTextBox.Size = new System.Drawing.Size(186, 20);
			this.secondaryTextBox.TabIndex = 6;
			this.secondaryTextBox.TabStop = false;
			//
			//timerPanel
			//
			this.timerPanel.BorderStyle = BorderStyle.FixedSingle;
			this.timerPanel.Controls.Add(this.limitTextBox);
			this.timerPanel.Controls.Add(this.elapsedTextBox);
			this.timerPanel.Controls.Add(this.previousButton);
			this.timerPanel.Controls.Add(this.nextButton);
			this.timerPanel.Controls.Add(this.timerLabel);
			this.timerPanel.Controls.Add(this.playButton);
			this.timerPanel.Controls.Add(this.entryNameTextBox);
			this.timerPanel.Controls.Add(this.stopButton);
			this.timerPanel.Location = new Point(282, 9);
			this.timerPanel.Margin = new Padding(2);
			this.timerPanel.Name = "pnlLogger";
			this.timerPanel.Size = new System.Drawing.Size(366, 72);
			this.timerPanel.TabIndex = 7;
			//
			//previousButton
			//
			this.previousButton.BackgroundImage = Resources2.PreviousFrame_32x;
			this.previousButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.previousButton.Location = new Point(100, 11);
			this.previousButton.Margin = new Padding(2);
			this.previousButton.Name = "btnLogFastRewind";
			this.previousButton.Size = new System.Drawing.Size(45, 45);
			this.previousButton.TabIndex = 3;
			this.previousButton.UseVisualStyleBackColor = true;
			//
			//nextButton
			//
			this.nextButton.BackgroundImage = Resources2.NextFrameArrow_32x;
			this.nextButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.nextButton.Location = new Point(149, 11);
			this.nextButton.Margin = new Padding(2);
			this.nextButton.Name = "btnLogFastForward";
			this.nextButton.Size = new System.Drawing.Size(45, 45);
			this.nextButton.TabIndex = 4;
			this.nextButton.UseVisualStyleBackColor = true;
			//
			//playButton
			//
			this.playButton.BackgroundImage = Resources2.Symbols_Play_32;
			this.playButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.playButton.Location = new Point(2, 11);
			this.playButton.Margin = new Padding(2);
			this.playButton.Name = "btnLogMonitor";
			this.playButton.Size = new System.Drawing.Size(45, 45);
			this.playButton.TabIndex = 1;
			this.playButton.UseVisualStyleBackColor = true;
			//
			//stopButton
			//
			this.stopButton.BackgroundImage = Resources2.Stop_grey_32;
			this.stopButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.stopButton.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.stopButton.FlatAppearance.BorderSize = 5;
			this.stopButton.Location = new Point(51, 11);
			this.stopButton.Margin = new Padding(2);
			this.stopButton.Name = "btnLogCancel";
			this.stopButton.Size = new System.Drawing.Size(45, 45);
			this.stopButton.TabIndex = 2;
			this.stopButton.UseVisualStyleBackColor = true;
			//
			//TimelineControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.logGrid);
			this.Controls.Add(this.headerPanel);
			this.Margin = new Padding(2);
			this.Name = "TimelineControl";
			this.Size = new System.Drawing.Size(650, 175);
			this.headerPanel.ResumeLayout(false);
			this.headerPanel.PerformLayout();
			this.timerPanel.ResumeLayout(false);
			this.timerPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.logGrid)).EndInit();
			this.contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
