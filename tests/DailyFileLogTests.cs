using System;
using System.IO;
using AliasEditor;
using Xunit;

// The program keeps static state (the log, the settings file, open forms), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AliasEditor.Tests
{
    public class DailyFileLogTests
    {
        [Fact]
        public void WriteLogAppendsToTodaysFileAndToTheEntries()
        {
            // A fresh folder per test keeps an earlier run's file for today out of the result.
            string folder = Path.Combine(Path.GetTempPath(), "dailylog-" + Guid.NewGuid().ToString("N"));
            DailyFileLog.LogFolder = folder;
            // The entries are static and shared between tests, so they are emptied first.
            DailyFileLog.ClearEntries();

            DailyFileLog.WriteLog("radio opened", Mode.Error);

            string text = File.ReadAllText(DailyFileLog.GetLogFilePath(DateTime.Today));
            Assert.Contains("radio opened", text);
            Assert.Contains("Error", text);
            Assert.Contains(DailyFileLog.GetEntries(), entry => entry.Message == "radio opened");
        }

        [Fact]
        public void DeleteOldLogsRemovesOnlyFilesPastTheKeptDays()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dailylog-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            DailyFileLog.LogFolder = folder;
            // DaysKept + 1 days back lies past the kept range and yesterday inside it; with
            // DaysKept 7, eight days ago goes.
            string old = DailyFileLog.GetLogFilePath(DateTime.Today.AddDays(-DailyFileLog.DaysKept - 1));
            string recent = DailyFileLog.GetLogFilePath(DateTime.Today.AddDays(-1));
            File.WriteAllText(old, "x");
            File.WriteAllText(recent, "x");

            Assert.True(DailyFileLog.DeleteOldLogs());
            Assert.False(File.Exists(old));
            Assert.True(File.Exists(recent));
            // Nothing is left to delete, so the second call gives false.
            Assert.False(DailyFileLog.DeleteOldLogs());
        }
    }
}
