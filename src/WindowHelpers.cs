/*
 * Windows helpers that open a path through the shell and bring the started process's window to the
 * front. Extension methods suspend and resume a control's redrawing through LockWindowUpdate.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AliasEditor
{
    internal static class WindowHelpers
    {
        [DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr windowHandle);

        [DllImport("User32.dll", EntryPoint = "LockWindowUpdate")]
        public static extern bool LockWindowUpdate(IntPtr windowHandle);

        internal static void OpenAndFocus(string path)
        {
            // Shell execution uses the verb read from the string table. ErrorDialog makes Windows
            // show its own error dialog if the path cannot be opened.
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = path,
                Verb = StringTable.ReadString(590),
                UseShellExecute = true,
                ErrorDialog = true
            };
            Process process = Process.Start(startInfo);
            try
            {
                if (process != null)
                {
                    WindowHelpers.SetForegroundWindow(process.MainWindowHandle);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Only the Process object is released; the started program keeps running.
                process?.Dispose();
            }
        }

        public static void LockRedraw(this Control control)
        {
            WindowHelpers.LockWindowUpdate(control.Handle);
        }

        public static void UnlockRedraw(this Control control)
        {
            // LockWindowUpdate locks one window at a time and a zero handle releases it, so the
            // control argument goes unused here.
            WindowHelpers.LockWindowUpdate(IntPtr.Zero);
        }
    }
}
