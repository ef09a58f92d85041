namespace AliasEditor
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The licence reminder shown at start-up while the program is not licensed. It shows the state
    /// as the main window's status line does; OK (the activate button) means "go to activation".
    /// </summary>
    public class AboutForm2 : Form
    {
        private readonly LicenseState state;
        private readonly Label statusLabel = new Label();
        private readonly Button activateButton = new Button();
        private readonly Button closeButton = new Button();

        public AboutForm2(LicenseState state)
        {
            this.state = state;
            this.statusLabel.SetBounds(12, 12, 360, 60);
            this.activateButton.SetBounds(176, 84, 100, 28);
            this.activateButton.Text = StringTable.ReadString(19358);
            this.activateButton.DialogResult = DialogResult.OK;
            this.closeButton.SetBounds(282, 84, 90, 28);
            this.closeButton.Text = StringTable.ReadString(7075);
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { this.statusLabel, this.activateButton, this.closeButton });
            this.AcceptButton = this.activateButton;
            this.CancelButton = this.closeButton;
            this.ClientSize = new Size(384, 124);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Application.ProductName;
            this.LicenseKey = string.Empty;
        }

        /// <summary>
        /// The stored key text; a trial shows it in its status.
        /// </summary>
        public string LicenseKey
        {
            set
            {
                if (this.state == LicenseState.Trial)
                {
                    this.statusLabel.Text = string.IsNullOrEmpty(value) ? StringTable.ReadString(32510) : StringTable.ReadString(32442) + value + StringTable.ReadString(32473);
                    this.statusLabel.ForeColor = Color.DarkOliveGreen;
                }
                else
                {
                    this.statusLabel.Text = StringTable.ReadString(32421);
                    this.statusLabel.ForeColor = Color.Red;
                }
            }
        }
    }
}
