/*
 * A modal dialog that collects a digits-only code and a location name. The caller sets Code and
 * LocationName, and can also set the heading, title or code read-only flag, before showing it.
 * Load copies those values into the two text boxes. While the user types, the code box holds only
 * digits, and the code field tracks the last all-digit text. On an OK close, FormClosing validates
 * both fields and either keeps the dialog open with a warning or writes the trimmed values back to
 * Code and LocationName.
 */
namespace AliasEditor {
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    public class LocationEntryForm: System.Windows.Forms.Form {
        // ==========================================================================
        // Constant
        // ==========================================================================
        private const int CodeLength = 15;

        // ==========================================================================
        // Variables
        // ==========================================================================
        private string code;
        private string locationName;
        private bool isLocked;

        // ==========================================================================
        // Controls
        // ==========================================================================
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.Label headingLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label locationNameLabel;
        private System.Windows.Forms.Label codeLabel;
        private System.Windows.Forms.TextBox codeTextBox;
        private System.Windows.Forms.TextBox locationNameTextBox;
        private System.ComponentModel.IContainer components;

        // ==========================================================================
        // Constructors / Destructor
        // ==========================================================================
        public LocationEntryForm() {
			InitializeComponent();
			// This replaces the title set inside InitializeComponent, because it runs afterwards.
			Text = StringTable.ReadString(52567);

			Load += new System.EventHandler(LocationEntryForm_Load);
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(LocationEntryForm_FormClosing);

            // Setting this before the TextChanged hook means the handler's revert target is never
            // null, even if the caller never sets Code.
            Code = string.Empty;
            isLocked = false;

            codeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(CodeTextBox_KeyPress);
            codeTextBox.TextChanged += new System.EventHandler(CodeTextBox_TextChanged);

            // Allocate 25 chars for the location name
            locationNameTextBox.MaxLength = 25;

            // Allocate chars for the code
            codeTextBox.MaxLength = CodeLength;
        }

        // ==========================================================================
        // Properties
        // ==========================================================================
        public string Code {
            // The same field is rewritten by CodeTextBox_TextChanged, so after Load it follows the
            // box as the user types, not only on OK.
            get { return code; }
            set { code = value; }
        }

        public string LocationName {
            get { return locationName; }
            set { locationName = value; }
        }

        public string HeadingText {
            set { headingLabel.Text = value; }
        }

        public bool IsLocked {
            set { isLocked = value; }
        }

        public string Title {
            set { Text = value; }
        }

        /// <summary>
        /// This only blocks editing; the OK-time checks in FormClosing still apply to whatever text
        /// the box holds.
        /// </summary>
        public bool IsCodeReadOnly {
            set { codeTextBox.ReadOnly = value; }
        }

        // ==========================================================================
        // Methods
        // ==========================================================================
        private void LocationEntryForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs
			e) {
            // Validation runs only for an OK result, whatever the close reason (Mono reports an
            // OK close as UserClosing). Cancel and other results close without checks.
            if (e.CloseReason != System.Windows.Forms.CloseReason.UserClosing || DialogResult == System.Windows.Forms.DialogResult.OK) {
                if (DialogResult == System.Windows.Forms.DialogResult.OK) {
                    bool valid = true;
                    string message = "";

                    // When the code is blank after trimming, every check is skipped and the result
                    // becomes Cancel, so the caller's values are left unchanged.
                    if (!string.IsNullOrEmpty(codeTextBox.Text.Trim())) {
                        if (!string.IsNullOrEmpty(locationNameTextBox.Text.Trim())) {
                            // For example, a name of "Dock" with code "12345" gives a length of 5,
                            // not 15, so the length warning is shown.
                            valid = codeTextBox.Text.Trim().Length == CodeLength;
                            if (!valid) {
                                message = string.Format(StringTable.ReadString(52282), CodeLength);
                            }
                        }
                        else {
                            message = StringTable.ReadString(52345);
                            valid = false;
                        }

                        if (!valid) {
                            System.Windows.Forms.MessageBox.Show(message, System.Windows.Forms.Application.ProductName,
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            // Cancelling the close keeps the dialog open so the user can correct
                            // the fields; the return leaves Code and LocationName unchanged.
                            e.Cancel = true;
                            return;
                        }

                        // Initialize return properties
                        Code = codeTextBox.Text.Trim();
                        // The values are only written back after validation has passed, and both
                        // are trimmed of surrounding spaces.
                        LocationName = locationNameTextBox.Text.Trim();
                    }
                    else {
                        // Switching to Cancel lets the form close as if the user had pressed
                        // Cancel.
                        DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    }
                }
            }
        }
        /// <summary>
        /// This only filters typed keys; pasted text is not a key press, so CodeTextBox_TextChanged
        /// catches it instead.
        /// </summary>
        private void CodeTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs
			e) {
            // Let control chars through
            if (char.IsControl(e.KeyChar))
                return;

            // Allow only BS or digit
            if (e.KeyChar != (char)8)
                if (!char.IsDigit(e.KeyChar))
                    e.Handled = true;
        }

        private void CodeTextBox_TextChanged(object sender, System.EventArgs
            e) {
			TextBox textBox = (TextBox)sender;
            string text = textBox.Text;

            // Make sure it's all digits
            for (int i = 0; i < text.Length; i++)
            {
                // Any non-digit restores the last accepted text. For example, if code is "123" and
                // "12a" is pasted, the box reverts to "123".
                if (!char.IsDigit(text[i]))
                    textBox.Text = code;
            }
        
			// Storing the accepted text here gives the next revert a target.
			code = textBox.Text;			
		}

        private void LocationEntryForm_Load(object sender, System.EventArgs e) {
            // Setting Text raises CodeTextBox_TextChanged, which copies an all-digit value into
            // code.
            codeTextBox.Text = Code;
            locationNameTextBox.Text = LocationName;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The MaxLength values set here (5 and 30) are replaced by the constructor, which runs
        /// after this method with 15 and 25.
        /// </summary>
        private void InitializeComponent() {
			groupBox = new System.Windows.Forms.GroupBox();
			tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			headingLabel = new System.Windows.Forms.Label();
			locationNameLabel = new System.Windows.Forms.Label();
			codeLabel = new System.Windows.Forms.Label();
			codeTextBox = new System.Windows.Forms.TextBox();
			locationNameTextBox = new System.Windows.Forms.TextBox();
			cancelButton = new System.Windows.Forms.Button();
			okButton = new System.Windows.Forms.Button();
			groupBox.SuspendLayout();
			tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			groupBox.Controls.Add(tableLayoutPanel);
			groupBox.Controls.Add(cancelButton);
			groupBox.Controls.Add(okButton);
			groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			groupBox.Location = new System.Drawing.Point(0, 0);
			groupBox.Name = StringTable.ReadString(3111);
			groupBox.Size = new System.Drawing.Size(445, 185);
			groupBox.TabIndex = 0;
			groupBox.TabStop = false;
			tableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.OutsetDouble;
			tableLayoutPanel.ColumnCount = 2;
			tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30f));
			tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70f));
			tableLayoutPanel.Controls.Add(headingLabel, 0, 0);
			tableLayoutPanel.Controls.Add(locationNameLabel, 1, 1);
			tableLayoutPanel.Controls.Add(codeLabel, 0, 1);
			tableLayoutPanel.Controls.Add(codeTextBox, 0, 2);
			tableLayoutPanel.Controls.Add(locationNameTextBox, 1, 2);
			tableLayoutPanel.Location = new System.Drawing.Point(27, 19);
			tableLayoutPanel.Name = StringTable.ReadString(11081);
			tableLayoutPanel.RowCount = 3;
			tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30f));
			tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30f));
			tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40f));
			tableLayoutPanel.Size = new System.Drawing.Size(406, 113);
			tableLayoutPanel.TabIndex = 7;
			headingLabel.AutoSize = true;
			headingLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			headingLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			tableLayoutPanel.SetColumnSpan(headingLabel, 2);
			headingLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			headingLabel.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			headingLabel.Location = new System.Drawing.Point(6, 3);
			headingLabel.Name = StringTable.ReadString(52438);
			headingLabel.Size = new System.Drawing.Size(394, 30);
			headingLabel.TabIndex = 0;
			headingLabel.Text = StringTable.ReadString(3025);
			headingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			locationNameLabel.AutoSize = true;
			locationNameLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			locationNameLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			locationNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			locationNameLabel.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			locationNameLabel.Location = new System.Drawing.Point(128, 36);
			locationNameLabel.Name = StringTable.ReadString(52457);
			locationNameLabel.Size = new System.Drawing.Size(272, 30);
			locationNameLabel.TabIndex = 0;
			locationNameLabel.Text = StringTable.ReadString(4291);
			locationNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			codeLabel.AutoSize = true;
			codeLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			codeLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			codeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			codeLabel.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			codeLabel.Location = new System.Drawing.Point(6, 36);
			codeLabel.Name = StringTable.ReadString(52472);
			codeLabel.Size = new System.Drawing.Size(113, 30);
			codeLabel.TabIndex = 0;
			codeLabel.Text = StringTable.ReadString(4282);
			codeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			codeTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			codeTextBox.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			codeTextBox.Location = new System.Drawing.Point(6, 79);
			codeTextBox.MaxLength = 5;
			codeTextBox.Name = StringTable.ReadString(52483);
			codeTextBox.Size = new System.Drawing.Size(113, 21);
			codeTextBox.TabIndex = 2;
			codeTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			locationNameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			locationNameTextBox.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			locationNameTextBox.Location = new System.Drawing.Point(128, 79);
			locationNameTextBox.MaxLength = 30;
			locationNameTextBox.Name = StringTable.ReadString(52494);
			locationNameTextBox.Size = new System.Drawing.Size(272, 21);
			locationNameTextBox.TabIndex = 3;
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			cancelButton.Location = new System.Drawing.Point(352, 149);
			cancelButton.Name = StringTable.ReadString(7080);
			cancelButton.Size = new System.Drawing.Size(75, 23);
			cancelButton.TabIndex = 4;
			cancelButton.Text = StringTable.ReadString(7099);
			cancelButton.UseVisualStyleBackColor = true;
			okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			okButton.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			okButton.Location = new System.Drawing.Point(262, 149);
			okButton.Name = StringTable.ReadString(7064);
			okButton.Size = new System.Drawing.Size(75, 23);
			okButton.TabIndex = 1;
			okButton.Text = StringTable.ReadString(7075);
			okButton.UseVisualStyleBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(445, 185);
			this.Controls.Add(groupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = StringTable.ReadString(52509);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = StringTable.ReadString(52544);
			groupBox.ResumeLayout(false);
			tableLayoutPanel.ResumeLayout(false);
			tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
