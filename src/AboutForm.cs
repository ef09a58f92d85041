namespace AliasEditor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Help > About: the program's name and version.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm()
            : this(StringTable.ReadString(11272), string.Empty)
        {
        }

        /// <summary>
        /// A plain dialog with the program's name and version, then the given lines, and OK.
        /// </summary>
        protected AboutForm(string title, string moreLines)
        {
            Label infoLabel = new Label();
            infoLabel.SetBounds(12, 12, 360, 60);
            infoLabel.Text = Application.ProductName + Environment.NewLine + Application.ProductVersion + moreLines;
            Button okButton = new Button();
            okButton.SetBounds(282, 84, 90, 28);
            okButton.Text = StringTable.ReadString(7075);
            okButton.DialogResult = DialogResult.OK;
            this.Controls.AddRange(new Control[] { infoLabel, okButton });
            this.AcceptButton = okButton;
            this.CancelButton = okButton;
            this.ClientSize = new Size(384, 124);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = title;
        }
    }
}
