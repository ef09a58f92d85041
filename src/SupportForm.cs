namespace AliasEditor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Help > Support: the program's name and version, and the folder of the log files to send.
    /// </summary>
    public class SupportForm : Form
    {
        public SupportForm()
        {
            Label infoLabel = new Label();
            infoLabel.SetBounds(12, 12, 360, 60);
            infoLabel.Text = Application.ProductName + Environment.NewLine + Application.ProductVersion + Environment.NewLine + DailyFileLog.LogFolder;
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
            this.Text = StringTable.ReadString(33834);
        }
    }
}
