using System;
using System.Windows.Forms;

namespace AliasEditor
{
    internal static class Program
    {
        /// <summary>
        /// Starts the main window with the stored licence's kind. Any state but Licensed is passed
        /// as Unknown, so the main window reads the state itself and runs its trial and reminder step.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += (sender, e) => DailyFileLog.WriteLog(e.Exception.ToString(), Mode.Error);

            LicenseKey licenseKey = new LicenseKey();
            string key = string.Empty;
            LicenseState state = licenseKey.ReadLicenseState(ref key);
            Application.Run(new MainForm(state == LicenseState.Licensed ? state : LicenseState.Unknown, licenseKey.GetKeyKind()));
        }
    }
}
