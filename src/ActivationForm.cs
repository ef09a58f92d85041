/*
 * A Windows Forms dialog that shows the current license activation state and lets the user copy a
 * machine code, create a request, paste a key and activate it. The constructor stores the initial
 * state and key kind, disables the action buttons and wires their handlers. On Load, UpdateView
 * decides what each control shows, and a text embedded as a manifest resource is loaded into the
 * notice box. Activating a pasted key asks LicenseKey for the new state and key kind, shows a
 * message, writes a log line and runs UpdateView again. The state and keyKind fields are shared by
 * the handlers and UpdateView, and callers read the outcome through GetState and GetKeyKind.
 */
namespace AliasEditor
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Drawing;

    public class ActivationForm : Form
    {
        #region Fields

        /// <summary>
        /// Activation state known to the form: set by the constructor, replaced on each activation
        /// attempt with a non-empty key, and returned by GetState.
        /// </summary>
        private ActivationState state;
        /// <summary>
        /// Shown in the info box at construction; requestInfoText replaces it only when the state
        /// is Activated with a key kind other than KeyOnly.
        /// </summary>
        private readonly string defaultInfoText = StringTable.ReadString(16032);
        private readonly string requestInfoText = StringTable.ReadString(17712);
        /// <summary>
        /// Key kind paired with state; an activation that reports the zero value of KeyKind stores
        /// KeyOnly here instead.
        /// </summary>
        private KeyKind keyKind;

        /// <summary>
        /// Used only during Load to read the embedded notice text.
        /// </summary>
        private System.IO.StreamReader reader;
        private System.Reflection.Assembly assembly;

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Panel mainPanel;

        private System.Windows.Forms.Button copyCodeButton;
        private System.Windows.Forms.GroupBox mainGroupBox;
        private System.Windows.Forms.GroupBox keyGroupBox;

        private System.Windows.Forms.TextBox noticeTextBox;

        private System.Windows.Forms.Button pasteButton;
        private System.Windows.Forms.Button activateButton;

        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Label noticeLabel;

        /// <summary>
        /// Holds the key handed to LicenseKey.SetKey; filled by PasteButton_Click or, in the
        /// Activated case, by UpdateView with the stored key.
        /// </summary>
        private System.Windows.Forms.RichTextBox keyTextBox;
        private System.Windows.Forms.RichTextBox infoTextBox;
        private System.Windows.Forms.Button requestButton;

        private enum LicenseStatus
        {
            Unknown = 0,
            Trial = 1,
            Active = 2,
            Expired = 3,
            Revoked = 4
        }

        #endregion

        public ActivationForm(ActivationState initialState,
            KeyKind initialKeyKind)
        {
            // Must run first, because every line below touches controls that InitializeComponent
            // creates.
            InitializeComponent();

            // Replaces the title that InitializeComponent assigned.
            this.Text = StringTable.ReadString(19358);

            this.Load += ActivationForm_Load;

            this.state = initialState;
            this.keyKind = initialKeyKind;

            // All four action buttons start disabled, and UpdateView enables the ones the state
            // allows when the form loads. These lines also reset the tab order to copy code,
            // request, paste, activate, then OK.
            this.pasteButton.Enabled = false;
            this.pasteButton.TabIndex = 2;

            this.requestButton.Enabled = false;
            this.requestButton.TabIndex = 1;

            this.copyCodeButton.Enabled = false;
            this.copyCodeButton.TabIndex = 0;

            this.activateButton.Enabled = false;
            this.activateButton.TabIndex = 3;

            // OK is both AcceptButton and CancelButton and carries DialogResult.OK, so Enter or
            // Esc closes the dialog with OK; its Click handler is wired in InitializeComponent.
            this.okButton.TabIndex = 4;

            this.pasteButton.Click += PasteButton_Click;
            this.copyCodeButton.Click += CopyCodeButton_Click;
            this.requestButton.Click += RequestButton_Click;
            this.activateButton.Click += ActivateButton_Click;
            this.infoTextBox.Text = this.defaultInfoText;
        }

        #region Methods

        #region Event Handlers

        private void ActivationForm_Load(object sender,
            EventArgs e)
        {
            // Runs before the resource is read so that the enabled state of copyCodeButton is
            // settled when focus is chosen at the end.
            this.UpdateView(state, keyKind);

            try
            {
                // If no resource has this name, GetManifestResourceStream returns null, the
                // StreamReader constructor throws, and the catch below logs it; the form still
                // opens with an empty notice.
                this.assembly = Assembly.GetExecutingAssembly();
                this.reader =
                    new System.IO.StreamReader(
                        this.assembly.GetManifestResourceStream(
                            StringTable.ReadString(12283)));

                // Peek returns -1 on an empty stream, in which case the notice box stays empty.
                if (this.reader.Peek() != -1)
                {
                    // RemoveEmptyEntries drops blank pieces, so text like "a", separator,
                    // separator, "b" yields two pieces, and each one is appended followed by a
                    // fixed string.
                    string[] separators =
                        {StringTable.ReadString(12374)};
                    string[] lines =
                        this.reader.ReadToEnd()
                            .Split(separators, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string line in lines)
                    {
                        this.noticeTextBox.Text += line;
                        this.noticeTextBox.Text += StringTable.ReadString(12377);
                    }
                }
            }
            catch (Exception ex)
            {
                DailyFileLog
                    .WriteLog(
                        string.Format(StringTable.ReadString(12382),
                            ex.Message), Mode.Enabled);
            }

            // Focus goes to the copy-code button whenever UpdateView enabled it; otherwise it goes
            // to OK.
            if (this.copyCodeButton.Enabled)
            {                    
                this.copyCodeButton.Select();
            }
            else
            {
                this.okButton.Select();
            }           
        }

        /// <summary>
        /// The designer gives activateButton DialogResult.Cancel, so when the form is shown modally
        /// the click also sets the form's result to Cancel and closes it; callers read the new
        /// values through GetState and GetKeyKind.
        /// </summary>
        private void ActivateButton_Click(object sender,
            EventArgs e)
        {
            // Every branch below assigns a log text before the logging step.
            var logMessage = string.Empty;

            // With an empty key box, only an error is shown and logged; state and keyKind stay
            // unchanged.
            if (!string.IsNullOrEmpty(this.keyTextBox.Text))
            {
                // A fresh LicenseKey is created per click; the key is set first, and state and
                // kind are then read from it.
                var licenseKey = new LicenseKey();
                licenseKey.SetKey(this.keyTextBox.Text);

                // Get license type and state
                this.state =
                    licenseKey.GetState();
                this.keyKind = licenseKey.GetKeyKind();

                #region Activation

                // When the key is Activated, one of three messages is chosen by key kind: the zero
                // value, which is stored as KeyOnly, any kind other than KeyOnly, and KeyOnly
                // itself.
                if (this.state ==
                    ActivationState.Activated)
                {
                    // Key Only Activation
                    if (this.keyKind == default(KeyKind))
                    {
                        this.keyKind = KeyKind.KeyOnly;

                        var result =
                            MessageBox.Show(StringTable.ReadString(12501),
                                Application.ProductName,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);

                        logMessage =
                            string.Format(StringTable.ReadString(12699));
                    }
                    else if (
                        (int) this.keyKind !=
                        (int) KeyKind.KeyOnly)
                    {
                        var result =
                            MessageBox.Show(StringTable.ReadString(12760),
                                Application.ProductName,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);

                        logMessage =
                            string.Format(StringTable.ReadString(12699));
                    }
                    else
                    {
                        var result =
                            MessageBox.Show(StringTable.ReadString(12823), Application.ProductName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);

                        logMessage =
                            string.Format(StringTable.ReadString(12894));
                    }
                }
                else
                {
                    // For any state other than Activated, the user may confirm a license reset;
                    // choosing Cancel only logs.
                    var answer =
                        MessageBox.Show(StringTable.ReadString(12963), Application.ProductName,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Error);

                    if (answer == DialogResult.OK)
                    {
                        // Whichever way ResetLicense turns out, state keeps the value that
                        // GetState returned above and is not read again.
                        if (licenseKey.ResetLicense())
                        {
                            var result =
                                MessageBox.Show(StringTable.ReadString(13175), Application.ProductName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

                            logMessage =
                                String.Format(
                                    StringTable.ReadString(13367));
                        }
                        else
                        {
                            string message =
                                StringTable.ReadString(13507);

                            var result =
                                MessageBox.Show(message, Application.ProductName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

                            logMessage = string.Format(StringTable.ReadString(13695));
                        }
                    }
                    else
                    {
                        logMessage = string.Format(StringTable.ReadString(13853));
                    }
                }

                #endregion
            }
            else
            {
                var result =
                    MessageBox.Show(StringTable.ReadString(13936), Application.ProductName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                logMessage = StringTable.ReadString(14007);
            }

            if (!string.IsNullOrEmpty(logMessage))
            {
                // Written with Mode.Off, whereas the exception paths in this form log with
                // Mode.Enabled.
                DailyFileLog.
                    WriteLog(logMessage, Mode.Off);
            }

            // Uses the stored state field and the possibly rewritten keyKind, so a zero key kind
            // is shown as KeyOnly.
            this.UpdateView(state, this.keyKind);
        }

        private void CopyCodeButton_Click(object sender,
            EventArgs e)
        {
            var licenseKey = new LicenseKey();

            // Each click asks a new LicenseKey for the machine code and replaces the clipboard
            // contents with it.
            Clipboard.SetText(licenseKey.GetMachineCode());

            var result =
                MessageBox.Show(StringTable.ReadString(14076), Application.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
        }

        private void RequestButton_Click(object sender,
            EventArgs e)
        {
            try
            {
                var licenseKey = new LicenseKey();
                // The request is created before anything is copied; if CreateRequest or the
                // clipboard call throws, the catch shows an error and logs the exception message.
                licenseKey.CreateRequest();

                // The clipboard receives the machine code followed by a fixed string.
                Clipboard.SetText(licenseKey.GetMachineCode() + StringTable.ReadString(14506));
                var result =
                    MessageBox.Show(StringTable.ReadString(14529), Application.ProductName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                var result =
                    MessageBox.Show(StringTable.ReadString(14953), Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                DailyFileLog.WriteLog(
                    String.Format(StringTable.ReadString(15040), ex.Message), Mode.Enabled);
            }
        }

        private void PasteButton_Click(object sender,
            EventArgs e)
        {
            this.keyTextBox.SelectAll();
            // Replaces the whole key text with the clipboard text. Activate is enabled even when
            // the clipboard is empty, because ActivateButton_Click rejects empty key text itself.
            this.keyTextBox.Text = Clipboard.GetText();
            this.activateButton.Enabled = true;
        }

        private void OkButton_Click(object sender,
            EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Sets the status label's text and colour and which controls are enabled or visible for a
        /// state; it is called on Load and after each activation attempt.
        /// </summary>
        private void UpdateView(ActivationState currentState,
            KeyKind currentKeyKind)
        {
            switch (currentState)
            {
                case ActivationState.Activated:

                    // In the KeyOnly case everything is locked first; only if an activation code
                    // can be fetched is it shown in the status, and copy, paste, activate and the
                    // key box are opened again. Example: when TryGetActivationCode returns false,
                    // every action button stays disabled and the info box stays hidden.
                    if (currentKeyKind == KeyKind.KeyOnly)
                    {
                        this.statusLabel.Text = StringTable.ReadString(15153);
                        this.statusLabel.ForeColor = Color.DarkGreen;
                        this.requestButton.Enabled = false;
                        this.requestButton.Visible = true;
                        this.copyCodeButton.Enabled = false;
                        this.activateButton.Enabled = false;
                        this.pasteButton.Enabled = false;
                        this.keyTextBox.Enabled = false;
                        this.infoTextBox.Visible = false;

                        var licenseKey = new LicenseKey();
                        // The value is used only when TryGetActivationCode returns true.
                        var activationCode = "";
                        if (licenseKey.TryGetActivationCode(ref activationCode))
                        {
                            var statusText =
                                string.Format(
                                    StringTable.ReadString(15198),
                                    activationCode);
                            this.statusLabel.Text = statusText;
                            this.statusLabel.ForeColor = Color.Green;
                            this.copyCodeButton.Enabled = true;                            
                            this.requestButton.Visible = false;
                            this.pasteButton.Enabled = true;
                            this.activateButton.Enabled = true;
                            this.keyTextBox.Enabled = true;
                            this.infoTextBox.Visible = true;
                        }
                    }
                    else
                    {
                        // For other key kinds, request and paste are enabled while copy and
                        // activate are not; activate becomes enabled once a key is pasted.
                        this.infoTextBox.Text = "";
                        this.infoTextBox.Text = this.requestInfoText;
                        this.infoTextBox.Visible = true;

                        this.statusLabel.Text = StringTable.ReadString(15289);
                        this.statusLabel.ForeColor = Color.DarkGreen;
                        this.requestButton.Enabled = true;
                        this.requestButton.Visible = true;
                        this.copyCodeButton.Enabled = false;
                        this.activateButton.Enabled = false;
                        this.pasteButton.Enabled = true;
                        this.keyTextBox.Enabled = true;
                    }

                    // Both Activated branches end by showing the stored key, so a key typed or
                    // pasted before activation is replaced here.
                    var storedKey = new LicenseKey();
                    this.keyTextBox.Text = storedKey.GetStoredKey();

                    break;

                // Trial and Expired enable the same controls and differ only in status text and
                // colour.
                case ActivationState.Trial:

                    this.statusLabel.Text = StringTable.ReadString(15322);
                    this.statusLabel.ForeColor = Color.Green;
                    this.requestButton.Visible = false;
                    this.copyCodeButton.Enabled = true;                    
                    this.pasteButton.Enabled = true;
                    this.activateButton.Enabled = true;
                    this.keyTextBox.Enabled = true;
                    this.infoTextBox.Visible = true;

                    break;

                case ActivationState.Expired:

                    this.statusLabel.Text = StringTable.ReadString(15371);
                    this.statusLabel.ForeColor = Color.OrangeRed;
                    this.requestButton.Visible = false;
                    this.copyCodeButton.Enabled = true;                    
                    this.pasteButton.Enabled = true;
                    this.activateButton.Enabled = true;
                    this.keyTextBox.Enabled = true;
                    this.infoTextBox.Visible = true;
                    break;

                // Any other state value gets the same controls as Trial, with a dark red status.
                default:

                    this.statusLabel.Text = StringTable.ReadString(15432);
                    this.statusLabel.ForeColor = Color.DarkRed;
                    this.copyCodeButton.Enabled = true;                    
                    this.pasteButton.Enabled = true;
                    this.activateButton.Enabled = true;
                    this.keyTextBox.Enabled = true;
                    this.infoTextBox.Visible = true;
                    this.requestButton.Visible = false;
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Returns the state from the constructor or from the most recent activation with a
        /// non-empty key.
        /// </summary>
        public ActivationState GetState()
        {
            return this.state;
        }

        /// <summary>
        /// Returns the key kind, where a zero kind reported on activation has already been changed
        /// to KeyOnly.
        /// </summary>
        public KeyKind GetKeyKind()
        {
            return this.keyKind;
        }

        /// <summary> 
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not during finalization.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources =
            new System.ComponentModel.ComponentResourceManager(typeof (ActivationForm));
            this.okButton = new System.Windows.Forms.Button();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.mainGroupBox = new System.Windows.Forms.GroupBox();
            this.requestButton = new System.Windows.Forms.Button();
            this.infoTextBox = new System.Windows.Forms.RichTextBox();
            this.noticeLabel = new System.Windows.Forms.Label();
            this.copyCodeButton = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            this.noticeTextBox = new System.Windows.Forms.TextBox();
            this.keyGroupBox = new System.Windows.Forms.GroupBox();
            this.keyTextBox = new System.Windows.Forms.RichTextBox();
            this.pasteButton = new System.Windows.Forms.Button();
            this.activateButton = new System.Windows.Forms.Button();
            this.mainPanel.SuspendLayout();
            this.mainGroupBox.SuspendLayout();
            this.keyGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(495, 369);
            this.okButton.Margin = new System.Windows.Forms.Padding(2);
            this.okButton.Name = StringTable.ReadString(7064);
            this.okButton.Size = new System.Drawing.Size(70, 31);
            this.okButton.TabIndex = 0;
            this.okButton.Text = StringTable.ReadString(7075);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.mainGroupBox);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mainPanel.Name = StringTable.ReadString(2927);
            this.mainPanel.Size = new System.Drawing.Size(584, 414);
            this.mainPanel.TabIndex = 2;
            // 
            // mainGroupBox
            // 
            this.mainGroupBox.Controls.Add(this.requestButton);
            this.mainGroupBox.Controls.Add(this.infoTextBox);
            this.mainGroupBox.Controls.Add(this.noticeLabel);
            this.mainGroupBox.Controls.Add(this.copyCodeButton);
            this.mainGroupBox.Controls.Add(this.statusLabel);
            this.mainGroupBox.Controls.Add(this.noticeTextBox);
            this.mainGroupBox.Controls.Add(this.okButton);
            this.mainGroupBox.Controls.Add(this.keyGroupBox);
            this.mainGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainGroupBox.Location = new System.Drawing.Point(0, 0);
            this.mainGroupBox.Margin = new System.Windows.Forms.Padding(2);
            this.mainGroupBox.Name = StringTable.ReadString(2940);
            this.mainGroupBox.Padding = new System.Windows.Forms.Padding(2);
            this.mainGroupBox.Size = new System.Drawing.Size(584, 414);
            this.mainGroupBox.TabIndex = 9;
            this.mainGroupBox.TabStop = false;
            // 
            // requestButton
            // 
            this.requestButton.Location = new System.Drawing.Point(176, 158);
            this.requestButton.Name = StringTable.ReadString(15469);
            this.requestButton.Size = new System.Drawing.Size(105, 41);
            this.requestButton.TabIndex = 16;
            this.requestButton.Text = StringTable.ReadString(15490);
            this.requestButton.UseVisualStyleBackColor = true;
            // 
            // infoTextBox
            // 
            this.infoTextBox.BackColor = System.Drawing.SystemColors.Info;
            this.infoTextBox.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.infoTextBox.Location = new System.Drawing.Point(18, 38);
            this.infoTextBox.Margin = new System.Windows.Forms.Padding(2);
            this.infoTextBox.Name = StringTable.ReadString(15527);
            this.infoTextBox.ReadOnly = true;
            this.infoTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.infoTextBox.Size = new System.Drawing.Size(283, 104);
            this.infoTextBox.TabIndex = 15;
            this.infoTextBox.TabStop = false;
            this.infoTextBox.Text = "";
            // 
            // noticeLabel
            // 
            this.noticeLabel.AutoSize = true;
            this.noticeLabel.Location = new System.Drawing.Point(318, 14);
            this.noticeLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.noticeLabel.Name = StringTable.ReadString(3025);
            this.noticeLabel.Size = new System.Drawing.Size(101, 13);
            this.noticeLabel.TabIndex = 14;
            this.noticeLabel.Text = StringTable.ReadString(15558);
            // 
            // copyCodeButton
            // 
            this.copyCodeButton.Location = new System.Drawing.Point(18, 158);
            this.copyCodeButton.Margin = new System.Windows.Forms.Padding(2);
            this.copyCodeButton.Name = StringTable.ReadString(15595);
            this.copyCodeButton.Size = new System.Drawing.Size(152, 41);
            this.copyCodeButton.TabIndex = 5;
            this.copyCodeButton.Text = StringTable.ReadString(15638);
            this.copyCodeButton.UseVisualStyleBackColor = true;
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(27, 14);
            this.statusLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.statusLabel.Name = StringTable.ReadString(15713);
            this.statusLabel.Size = new System.Drawing.Size(40, 13);
            this.statusLabel.TabIndex = 13;
            this.statusLabel.Text = StringTable.ReadString(15732);
            // 
            // noticeTextBox
            // 
            this.noticeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.noticeTextBox.BackColor = System.Drawing.SystemColors.Info;
            this.noticeTextBox.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.noticeTextBox.Location = new System.Drawing.Point(318, 38);
            this.noticeTextBox.Margin = new System.Windows.Forms.Padding(2);
            this.noticeTextBox.Multiline = true;
            this.noticeTextBox.Name = StringTable.ReadString(15747);
            this.noticeTextBox.ReadOnly = true;
            this.noticeTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.noticeTextBox.Size = new System.Drawing.Size(247, 322);
            this.noticeTextBox.TabIndex = 9;
            this.noticeTextBox.TabStop = false;
            // 
            // keyGroupBox
            // 
            this.keyGroupBox.Controls.Add(this.keyTextBox);
            this.keyGroupBox.Controls.Add(this.pasteButton);
            this.keyGroupBox.Controls.Add(this.activateButton);
            this.keyGroupBox.Location = new System.Drawing.Point(18, 215);
            this.keyGroupBox.Margin = new System.Windows.Forms.Padding(2);
            this.keyGroupBox.Name = StringTable.ReadString(15776);
            this.keyGroupBox.Padding = new System.Windows.Forms.Padding(2);
            this.keyGroupBox.Size = new System.Drawing.Size(281, 142);
            this.keyGroupBox.TabIndex = 7;
            this.keyGroupBox.TabStop = false;
            this.keyGroupBox.Text = StringTable.ReadString(15797);
            // 
            // keyTextBox
            // 
            this.keyTextBox.Location = new System.Drawing.Point(13, 24);
            this.keyTextBox.Margin = new System.Windows.Forms.Padding(2);
            this.keyTextBox.Name = StringTable.ReadString(15834);
            this.keyTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.keyTextBox.Size = new System.Drawing.Size(252, 51);
            this.keyTextBox.TabIndex = 16;
            this.keyTextBox.TabStop = false;
            this.keyTextBox.Text = "";
            // 
            // pasteButton
            // 
            this.pasteButton.Location = new System.Drawing.Point(13, 85);
            this.pasteButton.Margin = new System.Windows.Forms.Padding(2);
            this.pasteButton.Name = StringTable.ReadString(15855);
            this.pasteButton.Size = new System.Drawing.Size(124, 41);
            this.pasteButton.TabIndex = 12;
            this.pasteButton.Text = StringTable.ReadString(15890);
            this.pasteButton.UseVisualStyleBackColor = true;
            // 
            // activateButton
            // 
            this.activateButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.activateButton.Location = new System.Drawing.Point(152, 85);
            this.activateButton.Margin = new System.Windows.Forms.Padding(2);
            this.activateButton.Name = StringTable.ReadString(15939);
            this.activateButton.Size = new System.Drawing.Size(111, 41);
            this.activateButton.TabIndex = 11;
            this.activateButton.Text = StringTable.ReadString(15962);
            this.activateButton.UseVisualStyleBackColor = true;
            // 
            // ActivationForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(584, 414);
            this.Controls.Add(this.mainPanel);
            this.Icon = ((System.Drawing.Icon) (resources.GetObject(StringTable.ReadString(1316))));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1000, 500);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 450);
            this.Name = StringTable.ReadString(16003);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringTable.ReadString(16003);
            this.mainPanel.ResumeLayout(false);
            this.mainGroupBox.ResumeLayout(false);
            this.mainGroupBox.PerformLayout();
            this.keyGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
