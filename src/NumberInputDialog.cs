/*
 * A modal dialog that asks for a number and a name and returns them through ResultNumber and
 * ResultName. A caller sets the limits and label texts through the properties before showing it,
 * and Load copies ResultNumber and ResultName into the two text boxes. While the user types, the
 * KeyPress and TextChanged handlers strip non-digits and clamp the number box to the allowed range
 * through TryValidateNumber. When the dialog closes with OK, FormClosing checks both boxes again.
 * On failure it shows a message box and keeps the dialog open; on success it stores the trimmed
 * values.
 */
using System;
using System.Windows.Forms;

namespace AliasEditor
{
    
    public class NumberInputDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Value returned to the caller; it is also read on Load, where 0 means the number box
        /// starts empty.
        /// </summary>
        private uint resultNumber;

        /// <summary>
        /// Name returned to the caller; whatever it holds when Load runs prefills the name box.
        /// </summary>
        private string resultName;

        /// <summary>
        /// When true, the number must be 1 to 10 and maxNumber is ignored; it also selects the
        /// message shown when the name is missing.
        /// </summary>
        private bool useFixedLimit;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox groupBox;

        private System.Windows.Forms.Label titleLabel;

        private System.Windows.Forms.Button cancelButton;

        private System.Windows.Forms.Button okButton;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;

        private System.Windows.Forms.Label nameLabel;

        private System.Windows.Forms.Label numberLabel;

        private System.Windows.Forms.TextBox numberTextBox;

        private System.Windows.Forms.TextBox nameTextBox;

        /// <summary>
        /// Upper bound for the number when useFixedLimit is false: 2^16 − 1 = 65535, whose five
        /// digits match the number box MaxLength of 5 set in InitializeComponent.
        /// </summary>
        private uint maxNumber = (uint)(1 << 16) - 1;

        /// <summary>
        /// The constructor writes 25 to nameTextBox.MaxLength directly, replacing the 30 from
        /// InitializeComponent; this field only reaches the box through the MaxNameLength setter.
        /// </summary>
        private int maxNameLength = 25;

        public NumberInputDialog()
        {
            InitializeComponent();
            // Replaces the window title that InitializeComponent set.
            this.Text = StringTable.ReadString(52567);
            this.Load += new System.EventHandler(NumberInputDialog_Load);
            this.FormClosing += new FormClosingEventHandler(NumberInputDialog_FormClosing);
            // Zero marks no preset number, so Load leaves the number box empty unless the caller
            // sets ResultNumber before showing the dialog.
            this.ResultNumber = 0;
            this.useFixedLimit = false;
            this.numberTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumberTextBox_KeyPress);
            this.numberTextBox.TextChanged += new System.EventHandler(this.NumberTextBox_TextChanged);
            this.nameTextBox.MaxLength = 25;
        }

        public uint ResultNumber
        {
            get
            {
                return this.resultNumber;
            }

            set
            {
                this.resultNumber = value;
            }
        }

        public string ResultName
        {
            get
            {
                return this.resultName;
            }

            set
            {
                this.resultName = value;
            }
        }

        /// <summary>
        /// FormClosing searches this label's text for a StringTable string to choose which
        /// missing-name message to show, so the title given here can change that message.
        /// </summary>
        public string TitleText
        {
            set
            {
                this.titleLabel.Text = value;
            }
        }

        public bool UseFixedLimit
        {
            set
            {
                this.useFixedLimit = value;
            }
        }

        public string WindowTitle
        {
            set
            {
                this.Text = value;
            }
        }

        public uint MaxNumber
        {
            get
            {
                return this.maxNumber;
            }

            set
            {
                this.maxNumber = value;
                // Limits typing to the digit count of the limit, e.g. 1000 gives a MaxLength of 4;
                // a value with that many digits can still exceed the limit, e.g. 9999, and
                // TextChanged clamps it.
                this.numberTextBox.MaxLength = value.ToString().Length;
            }
        }

        public int MaxNameLength
        {
            get
            {
                return this.maxNameLength;
            }

            set
            {
                this.maxNameLength = value;
                this.nameTextBox.MaxLength = value;
            }
        }

        /// <summary>
        /// Runs for closes that are not UserClosing and for an OK close (Mono reports that as
        /// UserClosing), so closing from the title bar skips validation. The OK and Cancel buttons
        /// set DialogResult, and their closes are checked here.
        /// </summary>
        private void NumberInputDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (e.CloseReason != System.Windows.Forms.CloseReason.UserClosing || this.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                DialogResult dialogResult = this.DialogResult;
                if (dialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    bool succeeded = true;
                    string message = "";
                    uint number = 0;
                    // An empty number box turns OK into Cancel and lets the close go ahead,
                    // without checking the name.
                    if (!string.IsNullOrEmpty(this.numberTextBox.Text.Trim()))
                    {
                        if (!string.IsNullOrEmpty(this.nameTextBox.Text.Trim()))
                        {
                            uint maxValue = 0;
                            // Parses the trimmed number box text and checks its range, filling
                            // message on failure.
                            succeeded = this.TryValidateNumber(this.numberTextBox.Text.Trim(), ref number, ref message, out maxValue);
                        }
                        else
                        {
                            // A blank name fails; the message depends first on useFixedLimit, then
                            // on whether the title label contains a given StringTable string.
                            if (this.useFixedLimit)
                            {
                                message = StringTable.ReadString(52604);
                            }
                            else if (this.titleLabel.Text.Contains(StringTable.ReadString(52671)))
                            {
                                message = StringTable.ReadString(52690);
                            }
                            else
                            {
                                message = StringTable.ReadString(52755);
                            }
                            succeeded = false;
                        }
                        if (!succeeded)
                        {
                            System.Windows.Forms.DialogResult dialogResult2 = System.Windows.Forms.MessageBox.Show(message, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            // Cancelling the close keeps the dialog open with the user's input, so
                            // it can be corrected.
                            e.Cancel = true;
                            return;
                        }
                        // Results are written only after both checks pass, so a failed or
                        // cancelled close leaves the earlier ResultNumber and ResultName in place.
                        this.ResultNumber = number;
                        this.ResultName = this.nameTextBox.Text.Trim();
                        return;
                    }
                    else
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for a whole number in range: 1 to 10 with useFixedLimit, otherwise 1
        /// to maxNumber. The value parsed is the trimmed text of numberTextBox. limitedNumber gets
        /// the cap when the value is above it and stays 0 otherwise. With maxNumber 65535, 70000
        /// gives false and 65535, and 0 gives false and 0. Text that does not parse as a uint, such
        /// as letters or anything above 4294967295, gives false, 0 and a separate message.
        /// </summary>
        private bool TryValidateNumber(string text, ref uint number, ref string message, out uint limitedNumber)
        {
            bool result = true;
            number = 0;
            limitedNumber = 0;
            try
            {
                bool flag = uint.TryParse(this.numberTextBox.Text.Trim(), out number);
                if (flag)
                {
                    if (this.useFixedLimit)
                    {
                        bool flag2 = number <= 0 || number > 10;
                        if (flag2)
                        {
                            message = string.Format(StringTable.ReadString(52816), 10);
                            result = false;
                        }
                        bool flag3 = number > 10;
                        if (flag3)
                        {
                            limitedNumber = 10;
                        }
                    }
                    else
                    {
                        bool flag2 = number <= 0 || number > this.maxNumber;
                        if (flag2)
                        {
                            message = string.Format(StringTable.ReadString(52889), this.maxNumber);
                            result = false;
                        }
                        bool flag3 = number > this.maxNumber;
                        if (flag3)
                        {
                            limitedNumber = this.MaxNumber;
                        }
                    }
                }
                else
                {
                    message = StringTable.ReadString(52958);
                    result = false;
                }
            }
            catch (System.Exception ex)
            {
                // Turns any exception into a failed result whose message includes the exception
                // text, so the exception never reaches the caller.
                message = string.Format(StringTable.ReadString(52991), ex.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Control keys such as backspace pass through untouched, and any other non-digit is
        /// swallowed. A digit is accepted when the box is empty, or when the box's current value
        /// passes TryValidateNumber; the new digit is not yet part of that value. Otherwise the key
        /// is swallowed.
        /// </summary>
        private void NumberTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            bool flag = char.IsControl(e.KeyChar);
            if (!flag)
            {
                bool flag2 = e.KeyChar == 8 || char.IsDigit(e.KeyChar);
                if (flag2)
                {
                    bool flag3 = true;
                    System.Windows.Forms.TextBox textBox = (System.Windows.Forms.TextBox)sender;
                    string text = textBox.Text.ToUpper();
                    bool flag4 = !string.IsNullOrEmpty(text);
                    if (flag4)
                    {
                        bool flag5 = e.KeyChar != 8;
                        if (flag5)
                        {
                            uint num = 0;
                            uint num2;
                            string text2 = "";
                            flag3 = this.TryValidateNumber(text, ref num, ref text2, out num2);
                        }
                    }
                    bool flag6 = flag3;
                    if (flag6)
                    {
                        textBox.Text = text;
                        e.Handled = false;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        private void NumberInputDialog_Load(object sender, System.EventArgs e)
        {
            // Zero is shown as an empty box rather than "0".
            bool flag = this.ResultNumber == 0;
            if (flag)
            {
                this.numberTextBox.Text = "";
            }
            else
            {
                this.numberTextBox.Text = this.ResultNumber.ToString();
            }
            // Unless the caller replaced it, ResultName still holds the StringTable text set in
            // InitializeComponent.
            this.nameTextBox.Text = this.ResultName;
        }

        /// <summary>
        /// Covers text that KeyPress does not filter, such as pasted text, and clamps whatever is
        /// in the box.
        /// </summary>
        private void NumberTextBox_TextChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TextBox textBox = (System.Windows.Forms.TextBox)sender;
            foreach (char c in textBox.Text.ToCharArray())
            {
                bool flag = !char.IsDigit(c);
                if (flag)
                {
                    // IndexOf finds the first occurrence of that character, so each non-digit in
                    // the snapshot removes one matching character from the current text.
                    int num = textBox.Text.IndexOf(c);
                    bool flag2 = num >= 0;
                    if (flag2)
                    {
                        textBox.Text = textBox.Text.Remove(num, 1);
                    }
                }
            }
            // Moves the caret to the end after characters were removed.
            textBox.Select(textBox.Text.Length, 0);
            bool flag3 = !string.IsNullOrEmpty(textBox.Text.Trim());
            if (flag3)
            {
                uint num2 = 0;
                string text = "";
                uint num3;
                // A value in range is rewritten in plain form, e.g. "007" becomes "7". Out of
                // range, the box becomes limitedNumber: 70000 becomes 65535 (or 15 becomes 10 with
                // useFixedLimit), and 0 stays 0.
                bool flag5 = this.TryValidateNumber(textBox.Text.Trim(), ref num2, ref text, out num3);
                if (flag5)
                {
                    textBox.Text = num2.ToString();
                }
                else
                {
                    textBox.Text = num3.ToString();
                }
            }
        }

        /// <summary>
        /// Disposes the designer component container when managed resources are being released,
        /// then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            bool flag = disposing;
            if (flag)
            {
                bool flag2 = this.components != null;
                if (flag2)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// A group box fills the form and holds the two buttons and a table with two columns (30
        /// and 70 percent) and three rows. The title label spans the top row, the number and name
        /// labels share the middle row, and the two text boxes share the bottom row. The OK and
        /// Cancel buttons carry DialogResult values, which close the modal dialog and drive
        /// FormClosing. The constructor replaces the window title and the name box MaxLength set
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.numberLabel = new System.Windows.Forms.Label();
            this.numberTextBox = new System.Windows.Forms.TextBox();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.groupBox.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            base.SuspendLayout();
            this.groupBox.Controls.Add(this.tableLayoutPanel);
            this.groupBox.Controls.Add(this.cancelButton);
            this.groupBox.Controls.Add(this.okButton);
            this.groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox.Location = new System.Drawing.Point(0, 0);
            this.groupBox.Name = StringTable.ReadString(3111);
            this.groupBox.Size = new System.Drawing.Size(445, 185);
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            this.tableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.OutsetDouble;
            this.tableLayoutPanel.ColumnCount = 2;
            int num = this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30f));
            int num2 = this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70f));
            this.tableLayoutPanel.Controls.Add(this.titleLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.nameLabel, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.numberLabel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.numberTextBox, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.nameTextBox, 1, 2);
            this.tableLayoutPanel.Location = new System.Drawing.Point(27, 19);
            this.tableLayoutPanel.Name = StringTable.ReadString(11081);
            this.tableLayoutPanel.RowCount = 3;
            int num3 = this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30f));
            int num4 = this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30f));
            int num5 = this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40f));
            this.tableLayoutPanel.Size = new System.Drawing.Size(406, 113);
            this.tableLayoutPanel.TabIndex = 7;
            this.titleLabel.AutoSize = true;
            this.titleLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.titleLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel.SetColumnSpan(this.titleLabel, 2);
            this.titleLabel.Dock = DockStyle.Fill;
            this.titleLabel.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.titleLabel.Location = new System.Drawing.Point(6, 3);
            this.titleLabel.Name = StringTable.ReadString(52438);
            this.titleLabel.Size = new System.Drawing.Size(394, 30);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = StringTable.ReadString(3025);
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nameLabel.AutoSize = true;
            this.nameLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.nameLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nameLabel.Dock = DockStyle.Fill;
            this.nameLabel.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.nameLabel.Location = new System.Drawing.Point(128, 36);
            this.nameLabel.Name = StringTable.ReadString(52457);
            this.nameLabel.Size = new System.Drawing.Size(272, 30);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = StringTable.ReadString(4291);
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cancelButton.Location = new System.Drawing.Point(352, 149);
            this.cancelButton.Name = StringTable.ReadString(7080);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = StringTable.ReadString(7099);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.okButton.Location = new System.Drawing.Point(262, 149);
            this.okButton.Name = StringTable.ReadString(7064);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = StringTable.ReadString(7075);
            this.okButton.UseVisualStyleBackColor = true;
            this.numberLabel.AutoSize = true;
            this.numberLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.numberLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numberLabel.Dock = DockStyle.Fill;
            this.numberLabel.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.numberLabel.Location = new System.Drawing.Point(6, 36);
            this.numberLabel.Name = StringTable.ReadString(52472);
            this.numberLabel.Size = new System.Drawing.Size(113, 30);
            this.numberLabel.TabIndex = 0;
            this.numberLabel.Text = StringTable.ReadString(53040);
            this.numberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.numberTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.numberTextBox.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.numberTextBox.Location = new System.Drawing.Point(6, 79);
            this.numberTextBox.MaxLength = 5;
            this.numberTextBox.Name = StringTable.ReadString(52483);
            this.numberTextBox.Size = new System.Drawing.Size(113, 21);
            this.numberTextBox.TabIndex = 2;
            this.numberTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.nameTextBox.Font = new System.Drawing.Font(StringTable.ReadString(8850), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.nameTextBox.Location = new System.Drawing.Point(128, 79);
            this.nameTextBox.MaxLength = 30;
            this.nameTextBox.Name = StringTable.ReadString(52494);
            this.nameTextBox.Size = new System.Drawing.Size(272, 21);
            this.nameTextBox.TabIndex = 3;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(445, 185);
            base.Controls.Add(this.groupBox);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.ResultName = StringTable.ReadString(52544);
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringTable.ReadString(52544);
            this.groupBox.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
