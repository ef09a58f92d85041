namespace AliasEditor
{
    using System;

    /// <summary>
    /// Help > Support: the program's name and version, and the folder of the log files to send.
    /// </summary>
    public class SupportForm : AboutForm
    {
        public SupportForm()
            : base(StringTable.ReadString(33834), Environment.NewLine + DailyFileLog.LogFolder)
        {
        }
    }
}
