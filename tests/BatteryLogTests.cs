using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using AliasEditor;
using RadioDiscoveryTool;
using Xunit;

namespace AliasEditor.Tests
{
    public class BatteryLogTests
    {
        private static string S(int id)
        {
            return StringTable.ReadString(id);
        }

        private static T Field<T>(object target, string name)
        {
            // A misspelt name makes GetField return null, so this fails with a
            // NullReferenceException rather than a clear message.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>Runs a feed on another thread, as the window's comments expect, pumping meanwhile.</summary>
        private static T FromReaderThread<T>(Func<T> feed)
        {
            // The UI thread keeps pumping messages while the feed runs, so any call the feed
            // marshals to the window is served instead of waiting on a blocked thread.
            Task<T> task = Task.Run(feed);
            while (!task.IsCompleted)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            // GetResult rethrows the feed's own exception, not an AggregateException, which the
            // Assert.Throws checks below rely on.
            return task.GetAwaiter().GetResult();
        }

        [Fact]
        public void FedUnitsShowButSignalsStopAtTheHiddenSelectExpression()
        {
            using (BatteryLogForm form = new BatteryLogForm())
            {
                SATConfigurationItems configuration = new SATConfigurationItems();
                configuration.SATAliasList.Add(new SATAliasInfo { IMEI = "356938035643809", UnitAlias = "truck" });
                // ApplyAliases stops at Select(S(36275)); SetSatConfiguration logs it.
                form.SetSatConfiguration(configuration);
                form.Show();

                Assert.True(FromReaderThread(() => form.AddDevice("356938035643809", "truck")));
                DataTable units = Field<DataTable>(form, "unitsTable");
                DataRow unit = Assert.Single(units.Rows.Cast<DataRow>());
                Assert.Equal(true, unit[S(37156)]);
                Assert.Equal("truck", unit[S(19585)]);
                Assert.Equal(S(22032), Field<ToolStripStatusLabel>(form, "statusLabel").Text);

                // The signal feed looks its unit up with Select(S(36275)) and the repeated unit
                // with Select(S(36235)): neither text is an expression, so both stop there.
                EvaluateException stop = Assert.Throws<EvaluateException>(() => FromReaderThread(() => form.AddLogEntry(DateTime.Now, "356938035643809", "truck", "low battery")));
                Assert.Contains(S(36275), stop.Message);
                Assert.Throws<EvaluateException>(() => FromReaderThread(() => form.AddDevice("356938035643809", "van")));
                Assert.Empty(Field<DataTable>(form, "signalsTable").Rows);
                // The visibility row filter S(37450) was refused too: the signals view is unfiltered.
                Assert.Equal("", Field<DataTable>(form, "signalsTable").DefaultView.RowFilter);
            }
        }

        [Fact]
        public void SecondaryWindowShowsItsFirstTabAndHidesOnClose()
        {
            using (MainForm2 form = new MainForm2())
            {
                form.Show();
                Application.DoEvents();
                OwnerDrawTabControl tabs = Field<OwnerDrawTabControl>(form, "tabControl");
                TabPage page = Assert.Single(tabs.TabPages.Cast<TabPage>());
                Assert.Same(page, tabs.SelectedTab);
                Assert.Equal(S(1301), page.Name);
                GridView grid = Assert.IsType<GridView>(Assert.Single(page.Controls.Cast<Control>()));
                Assert.Equal(8, grid.Grid.Columns.Count);

                // Close only hides this window, so it is still usable after; the using block
                // disposes it.
                form.Close();
                Assert.False(form.Visible);
                Assert.False(form.IsDisposed);
            }
        }

        /// <summary>The user's close hides the window; an application exit or shutdown is let through.</summary>
        [Fact]
        public void BatteryLogHidesOnTheUsersCloseOnlyAndLetsExitThrough()
        {
            using (BatteryLogForm form = new BatteryLogForm())
            {
                form.Show();
                form.Close();
                Assert.False(form.Visible);
                Assert.False(form.IsDisposed);

                // OnFormClosing is protected, so it is reached by reflection to pass close reasons
                // other than the user's.
                MethodInfo closing = typeof(Form).GetMethod("OnFormClosing", BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (CloseReason reason in new[] { CloseReason.ApplicationExitCall, CloseReason.WindowsShutDown })
                {
                    // Cancel starts false, so it stays false only if the handler lets the close go
                    // through.
                    FormClosingEventArgs e = new FormClosingEventArgs(reason, false);
                    closing.Invoke(form, new object[] { e });
                    Assert.False(e.Cancel);
                }
            }
        }

        [Fact]
        public void UnitVisibilityTogglesAndAliasesAreClearedBeforeTheyAreLookedUp()
        {
            using (BatteryLogForm form = new BatteryLogForm())
            {
                form.Show();
                form.AddDevice("111111111111111", "old");
                // A null alias is stored as DBNull in the alias column, not as an empty string.
                form.AddDevice("222222222222222", null);
                DataTable units = Field<DataTable>(form, "unitsTable");
                Assert.Equal(DBNull.Value, units.Rows[1][S(19585)]);

                // A click on a unit's visible cell flips it; Display None clears every unit.
                DataGridView grid = Field<DataGridView>(form, "unitsGrid");
                // Column 0, row 0 is the first unit's visible cell; row 1 must keep its true
                // value.
                typeof(BatteryLogForm).GetMethod("HandleUnitsGridCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { grid, new DataGridViewCellEventArgs(0, 0) });
                Assert.Equal(false, grid[0, 0].Value);
                Assert.Equal(true, grid[0, 1].Value);
                // The item is built by hand with the grid in its Tag, so only the handler is
                // exercised.
                MenuItem none = new MenuItem(S(22092)) { Tag = grid };
                typeof(BatteryLogForm).GetMethod("HandleMenuItemClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { none, EventArgs.Empty });
                Assert.All(units.Rows.Cast<DataRow>(), row => Assert.Equal(false, row[S(37156)]));

                // Entries without an IMEI or alias are skipped, leaving every alias cleared.
                form.ApplyAliases(new List<SATAliasInfo> { new SATAliasInfo { IMEI = "111111111111111", UnitAlias = "" } });
                Assert.Equal("", units.Rows[0][S(19585)]);
                // A non-empty alias is put back so the next call can show it being cleared again.
                units.Rows[0][S(19585)] = "old";
                // A full entry clears first, then stops at Select(S(36275)): the old alias is gone.
                Assert.Throws<EvaluateException>(() => form.ApplyAliases(new List<SATAliasInfo> { new SATAliasInfo { IMEI = "111111111111111", UnitAlias = "new" } }));
                Assert.Equal("", units.Rows[0][S(19585)]);
            }
        }
    }
}
