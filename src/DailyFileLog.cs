using System;
using System.Collections.ObjectModel;
using System.IO;

namespace AliasEditor
{
    /// <summary>
    /// One line of the running log, as the real-time log window shows it.
    /// </summary>
    public class LogEntry2
    {
        public DateTime Time { get; set; }

        public string Message { get; set; }

        public string Source { get; set; }
    }

    /// <summary>
    /// Line layout of a log entry: {0} date, {1} time, {2} message, {3} source.
    /// </summary>
    public static class EntryFormat
    {
        public const string Columns = "{0} {1}\t{2}\t[{3}]";
    }

    /// <summary>
    /// The program's log: one text file a day in CommonDataPathC, plus the entries of this run for
    /// the real-time log window. Called from pool threads, so every member takes the same lock.
    /// </summary>
    public static class DailyFileLog
    {
        public const int DaysKept = 30;

        private static readonly object syncRoot = new object();

        private static readonly ObservableCollection<LogEntry2> entries = new ObservableCollection<LogEntry2>();

        private static DateTime currentDay = DateTime.Today;

        public static string LogFolder = AppConstants.CommonDataPathC;

        public static string GetLogFilePath(DateTime day)
        {
            return Path.Combine(LogFolder, day.ToString("yyyy-MM-dd") + ".log");
        }

        public static void WriteLog(string message, Mode mode)
        {
            LogEntry2 entry = new LogEntry2 { Time = DateTime.Now, Message = message, Source = mode.ToString() };
            lock (syncRoot)
            {
                try
                {
                    Directory.CreateDirectory(LogFolder);
                    File.AppendAllText(GetLogFilePath(entry.Time.Date), string.Format(EntryFormat.Columns, entry.Time.ToShortDateString(), entry.Time.ToLongTimeString(), entry.Message, entry.Source) + Environment.NewLine);
                }
                catch (Exception)
                {
                    // The log must never stop the caller; the entry is still kept in memory.
                }
                entries.Add(entry);
            }
        }

        /// <summary>
        /// True when the day has turned since the current log file began, so today's file must be
        /// started.
        /// </summary>
        public static bool IsLogForToday()
        {
            lock (syncRoot)
            {
                return currentDay != DateTime.Today;
            }
        }

        public static void BeginLogFile(string header)
        {
            lock (syncRoot)
            {
                currentDay = DateTime.Today;
            }
            WriteLog(header, Mode.Enabled);
        }

        /// <summary>
        /// Deletes the daily files older than DaysKept days; true when one was deleted.
        /// </summary>
        public static bool DeleteOldLogs()
        {
            bool deleted = false;
            lock (syncRoot)
            {
                if (!Directory.Exists(LogFolder))
                {
                    return false;
                }
                foreach (string file in Directory.GetFiles(LogFolder, "*.log"))
                {
                    DateTime day;
                    if (DateTime.TryParseExact(Path.GetFileNameWithoutExtension(file), "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out day)
                        && day < DateTime.Today.AddDays(-DaysKept))
                    {
                        try
                        {
                            File.Delete(file);
                            deleted = true;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return deleted;
        }

        public static ObservableCollection<LogEntry2> GetEntries()
        {
            return entries;
        }

        public static void ClearEntries()
        {
            lock (syncRoot)
            {
                entries.Clear();
            }
        }
    }
}
