/*
 * Handles the LTE page of the alias editor form. It keeps two editable lists, statusMessages and
 * aliasRecords, in step with their grids, edits SAT aliases in satConfig, and checks the host, IP
 * and P25 settings. In each grid, clicking an existing row opens a NumberInputDialog filled with
 * that row's number and text. Clicking the last row, or pressing Add, opens a blank dialog
 * instead, and Delete removes the records behind the selected rows. Each handler changes the list
 * first and rebuilds its grid only when something changed. The validators return false on a
 * problem and pass back, through errorMessage, the text of the last check that failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using RadioDiscoveryTool;

namespace AliasEditor
{
  public partial class AliasEditorForm : Form
  {
    /// <summary>
    /// Rebuilds the status grid from statusMessages and sets the buttons to match. Add is turned off
    /// once there are ten entries, and Delete is on only while at least one entry exists.
    /// </summary>
    private void RefreshLteStatusGrid()
    {
      // Both buttons are reset before the count checks, so each refresh sets their state from the
      // current list alone. With 3 entries both end up on; with 10, only Delete is on.
      this.lteStatusGrid.SetPrimaryButtonEnabled(true);
      this.lteStatusGrid.SetSecondaryButtonEnabled(false);
      if (this.statusMessages.Count<SimpleAliasRecord>() > 0)
        this.lteStatusGrid.SetSecondaryButtonEnabled(true);
      if (this.statusMessages.Count<SimpleAliasRecord>() >= 10)
        this.lteStatusGrid.SetPrimaryButtonEnabled(false);
      // The rows are rebuilt from nothing, one per record in list order with the number first and
      // then the text, so rows for removed records do not remain.
      this.lteStatusGrid.ResultTable.Clear();
      foreach (SimpleAliasRecord record in this.statusMessages)
      {
        this.lteStatusGrid.ResultTable.Rows.Add((object) record.Number, (object) record.Text);
      }
    }

    private void HandleLteStatusCellClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      bool changed = false;
      // Only rows above the last one are treated as existing entries. Index -1 is the header, and
      // the last row is handled as the add row in the else branch.
      if (e.RowIndex >= 0 && e.RowIndex + 1 < this.lteStatusGrid.ResultsGrid.Rows.Count)
      {
        // Both cells are found by column names read from the string table. The casts expect the
        // number cell to hold a boxed int and the text cell a string.
        int number = (int) this.lteStatusGrid.ResultsGrid.Rows[e.RowIndex].Cells[StringTable.ReadString(4323)].Value;
        string text = (string) this.lteStatusGrid.ResultsGrid.Rows[e.RowIndex].Cells[StringTable.ReadString(4291)].Value;
        // Rows whose number is 0 or less open no dialog.
        if (number > 0)
        {
          NumberInputDialog dialog = new NumberInputDialog();
          dialog.WindowTitle = StringTable.ReadString(4328);
          dialog.TitleText = StringTable.ReadString(4375);
          dialog.UseFixedLimit = true;
          // The dialog starts with the clicked row's values, so pressing OK without changes gives
          // back the same number.
          dialog.ResultNumber = (uint) number;
          dialog.ResultName = text;
          if (DialogResult.OK == dialog.ShowDialog((IWin32Window) this))
          {
            AliasEditorForm.P25IdMatcher matcher = new AliasEditorForm.P25IdMatcher();
            matcher.Number = dialog.ResultNumber;
            SimpleAliasRecord record;
            // Exists chooses between updating a record and adding one, and Find then picks the
            // record with a second predicate of the same matcher.
            if (this.statusMessages.Exists(new Predicate<SimpleAliasRecord>(matcher.MatchesRecordNumber)))
            {
              record = this.statusMessages.Find(new Predicate<SimpleAliasRecord>(matcher.MatchesRecordNumberAlt));
              // The user changed the number to one that another record already has. That record's
              // text is overwritten only after a Yes. For example, editing row 5 to 7 while 7
              // exists asks first, but leaving it at 5 updates straight away.
              if ((long) (uint) matcher.Number != (long) number)
              {
                if (DialogResult.Yes == this.ShowMessage(StringTable.ReadString(4418), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                {
                  record.Text = dialog.ResultName;
                  changed = true;
                }
              }
              else
              {
                record.Text = dialog.ResultName;
                changed = true;
              }
            }
            else if (DialogResult.Yes == this.ShowMessage(StringTable.ReadString(4578), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
            {
              // The new number is stored as a separate record, and the record behind the clicked
              // row stays in the list unchanged.
              record = new SimpleAliasRecord();
              record.Number = (int) matcher.Number;
              record.Text = dialog.ResultName;
              this.statusMessages.Add(record);
              changed = true;
            }
          }
          // Forms shown with ShowDialog are not disposed when they close, so the dialog is
          // released here on every path, including Cancel.
          dialog.Close();
          dialog.Dispose();
        }
      }
      else if (e.RowIndex + 1 == this.lteStatusGrid.ResultsGrid.Rows.Count && this.AddLteStatus())
        changed = true;
      // A click that changes nothing, such as a Cancel or a No, skips the rebuild.
      if (changed)
        this.RefreshLteStatusGrid();
    }

    private void HandleLteStatusDelete(object sender, EventArgs e)
    {
      bool changed = false;
      // Records are removed from statusMessages while the loop walks the grid's selected rows.
      // This is possible because the grid is rebuilt only after the loop ends.
      foreach (DataGridViewRow row in this.lteStatusGrid.ResultsGrid.SelectedRows)
      {
        AliasEditorForm.P25DeleteMatcher matcher = new AliasEditorForm.P25DeleteMatcher();
        matcher.Value = row.Cells[StringTable.ReadString(4323)].Value;
        // The number cell's value goes to the matcher as an object. A selected row with no
        // matching record is skipped.
        if (this.statusMessages.Exists(new Predicate<SimpleAliasRecord>(matcher.MatchesRecordValue)))
        {
          SimpleAliasRecord record = this.statusMessages.Find(new Predicate<SimpleAliasRecord>(matcher.MatchesRecordValueAlt));
          this.statusMessages.Remove(record);
          changed = true;
        }
      }
      if (changed)
        this.RefreshLteStatusGrid();
    }

    private void HandleLteStatusAdd(object sender, EventArgs e)
    {
      // The grid is rebuilt only when AddLteStatus reports that the list changed.
      if (!this.AddLteStatus())
        return;
      this.RefreshLteStatusGrid();
    }

    /// <summary>
    /// Same flow as the status click handler, but for aliasRecords. The number is stored in UnitId,
    /// and UseFixedLimit is false, unlike the status dialogs.
    /// </summary>
    private void HandleLteAliasCellClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      bool changed = false;
      // Uses the same row rules as the status grid: rows above the last are entries, and the last
      // row is the add row.
      if (e.RowIndex >= 0 && e.RowIndex + 1 < this.lteAliasGrid.ResultsGrid.Rows.Count)
      {
        int number = (int) this.lteAliasGrid.ResultsGrid.Rows[e.RowIndex].Cells[StringTable.ReadString(4323)].Value;
        string text = (string) this.lteAliasGrid.ResultsGrid.Rows[e.RowIndex].Cells[StringTable.ReadString(4291)].Value;
        if (number > 0)
        {
          NumberInputDialog dialog = new NumberInputDialog();
          dialog.WindowTitle = StringTable.ReadString(4683);
          dialog.TitleText = StringTable.ReadString(4726);
          dialog.UseFixedLimit = false;
          dialog.ResultNumber = (uint) number;
          dialog.ResultName = text;
          if (DialogResult.OK == dialog.ShowDialog((IWin32Window) this))
          {
            AliasEditorForm.ExtendedRecordFilter filter = new AliasEditorForm.ExtendedRecordFilter();
            filter.Number = dialog.ResultNumber;
            ExtendedAliasRecord record;
            if (this.aliasRecords.Exists(new Predicate<ExtendedAliasRecord>(filter.MatchesExtendedNumber)))
            {
              record = this.aliasRecords.Find(new Predicate<ExtendedAliasRecord>(filter.MatchesExtendedNumberAlt));
              // Compares the dialog's number with the clicked row's original number. When they
              // differ, the label of the existing record with that number is overwritten only
              // after a Yes.
              if ((long) (uint) filter.Number != (long) number)
              {
                if (DialogResult.Yes == this.ShowMessage(StringTable.ReadString(4418), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                {
                  record.Label = dialog.ResultName;
                  changed = true;
                }
              }
              else
              {
                record.Label = dialog.ResultName;
                changed = true;
              }
            }
            else if (DialogResult.Yes == this.ShowMessage(StringTable.ReadString(4578), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
            {
              record = new ExtendedAliasRecord();
              // Like the status path, this adds a new record and leaves the clicked row's record
              // in place.
              record.UnitId = (int) filter.Number;
              record.Label = dialog.ResultName;
              // New extended records always start with TenantId 1.
              record.TenantId = 1;
              this.aliasRecords.Add(record);
              changed = true;
            }
          }
          dialog.Close();
          dialog.Dispose();
        }
      }
      else if (e.RowIndex + 1 == this.lteAliasGrid.ResultsGrid.Rows.Count && this.AddLteAlias())
        changed = true;
      // The alias grid is rebuilt through PopulateLteAliasGrid rather than RefreshLteStatusGrid.
      if (changed)
        this.PopulateLteAliasGrid();
    }

    private void HandleLteAliasDelete(object sender, EventArgs e)
    {
      bool changed = false;
      foreach (DataGridViewRow row in this.lteAliasGrid.ResultsGrid.SelectedRows)
      {
        AliasEditorForm.ExtendedRecordObjectFilter filter = new AliasEditorForm.ExtendedRecordObjectFilter();
        filter.Value = row.Cells[StringTable.ReadString(4323)].Value;
        // Matching uses the raw cell object, as in the status delete handler, and rows without a
        // matching record are skipped.
        if (this.aliasRecords.Exists(new Predicate<ExtendedAliasRecord>(filter.MatchesExtendedValue)))
        {
          ExtendedAliasRecord record = this.aliasRecords.Find(new Predicate<ExtendedAliasRecord>(filter.MatchesExtendedValueAlt));
          this.aliasRecords.Remove(record);
          changed = true;
        }
      }
      if (changed)
        this.PopulateLteAliasGrid();
    }

    private void HandleLteAliasAdd(object sender, EventArgs e)
    {
      if (!this.AddLteAlias())
        return;
      this.PopulateLteAliasGrid();
    }

    private bool AddLteAlias()
    {
      bool changed = false;
      NumberInputDialog dialog = new NumberInputDialog();
      dialog.WindowTitle = StringTable.ReadString(4759);
      dialog.TitleText = StringTable.ReadString(4759);
      dialog.UseFixedLimit = false;
      // The dialog opens blank, with number 0 and an empty name.
      dialog.ResultNumber = 0U;
      dialog.ResultName = "";
      if (DialogResult.OK == dialog.ShowDialog((IWin32Window) this))
      {
        AliasEditorForm.ExtendedRecordNumberFilter filter = new AliasEditorForm.ExtendedRecordNumberFilter();
        filter.Number = dialog.ResultNumber;
        ExtendedAliasRecord record;
        // If the entered number already exists, that record's label is replaced only after the
        // user confirms the overwrite prompt.
        if (this.aliasRecords.Exists(new Predicate<ExtendedAliasRecord>(filter.MatchesExtendedNumberSecond)))
        {
          if (DialogResult.Yes == this.ShowMessage(StringTable.ReadString(4814), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
          {
            record = this.aliasRecords.Find(new Predicate<ExtendedAliasRecord>(filter.MatchesExtendedNumberThird));
            record.Label = dialog.ResultName;
            changed = true;
          }
        }
        else
        {
          // A number not yet in the list is added with no prompt, with TenantId set to 1 as on the
          // row-click path.
          record = new ExtendedAliasRecord();
          record.UnitId = (int) filter.Number;
          record.Label = dialog.ResultName;
          record.TenantId = 1;
          this.aliasRecords.Add(record);
          changed = true;
        }
      }
      dialog.Close();
      dialog.Dispose();
      // True only when aliasRecords gained or changed a record. Cancel and No both give false.
      return changed;
    }

    private bool EditSatAlias(string imei, string alias)
    {
      LocationEntryForm form = new LocationEntryForm();
      form.Title = StringTable.ReadString(4950);
      form.HeadingText = StringTable.ReadString(4950);
      form.IsLocked = false;
      form.Code = imei;
      form.LocationName = alias;
      // An empty alias means a new entry, so the code stays editable. A non-empty alias means an
      // edit of an existing entry, and the code is locked.
      bool isNew = true;
      if (!string.IsNullOrEmpty(alias))
      {
        form.IsCodeReadOnly = true;
        isNew = false;
      }
      if (DialogResult.OK == form.ShowDialog((IWin32Window) this))
      {
        AliasEditorForm.SatAliasMatcher matcher = new AliasEditorForm.SatAliasMatcher();
        matcher.Text = form.Code;
        string newAlias = form.LocationName;
        // Entries are gathered by the code entered in the form. Only the first match is ever
        // changed.
        List<SATAliasInfo> matches = this.satConfig.SATAliasList.FindAll(new Predicate<SATAliasInfo>(matcher.MatchesSatImeiText));
        // A new entry whose code already exists replaces that entry's alias only after a Yes, and
        // no duplicate is added.
        if (isNew && matches.Count != 0)
        {
          if (DialogResult.Yes == this.ShowMessage(StringTable.ReadString(4814), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
            matches[0].UnitAlias = newAlias;
        }
        else if (!isNew)
          matches[0].UnitAlias = newAlias;
        else
          this.satConfig.SATAliasList.Add(new SATAliasInfo()
          {
            IMEI = matcher.Text,
            UnitAlias = newAlias
          });
      }
      form.Close();
      form.Dispose();
      // Returns true on every path, including Cancel, so a caller cannot tell from it whether
      // anything changed.
      return true;
    }

    private bool AddLteStatus()
    {
      bool changed = false;
      NumberInputDialog dialog = new NumberInputDialog();
      dialog.WindowTitle = StringTable.ReadString(5009);
      dialog.TitleText = StringTable.ReadString(4375);
      dialog.UseFixedLimit = true;
      dialog.ResultNumber = 0U;
      dialog.ResultName = "";
      if (DialogResult.OK == dialog.ShowDialog((IWin32Window) this))
      {
        // Mirrors AddLteAlias but for statusMessages, with UseFixedLimit on as in the status row
        // editor.
        AliasEditorForm.P25AddMatcher matcher = new AliasEditorForm.P25AddMatcher();
        matcher.Number = dialog.ResultNumber;
        SimpleAliasRecord record;
        if (this.statusMessages.Exists(new Predicate<SimpleAliasRecord>(matcher.MatchesRecordNumberSecond)))
        {
          if (DialogResult.Yes == this.ShowMessage(StringTable.ReadString(4814), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
          {
            record = this.statusMessages.Find(new Predicate<SimpleAliasRecord>(matcher.MatchesRecordNumberThird));
            record.Text = dialog.ResultName;
            changed = true;
          }
        }
        else
        {
          record = new SimpleAliasRecord();
          record.Number = (int) matcher.Number;
          record.Text = dialog.ResultName;
          // A new number is added with no prompt. An existing number is updated only after the
          // overwrite prompt above.
          this.statusMessages.Add(record);
          changed = true;
        }
      }
      dialog.Close();
      dialog.Dispose();
      return changed;
    }

    private bool ValidateHost(out string errorMessage)
    {
      bool flag1 = true;
      errorMessage = "";
      // A blank host, after trimming, passes with no further checks, so the credentials and UDP
      // port are checked only when a host is given.
      if (!string.IsNullOrEmpty(this.hostBox.Text.Trim()))
      {
        try
        {
          // The name is resolved to check it; the addresses are not used. The lookup can block
          // while DNS answers.
          Dns.GetHostAddresses(this.hostBox.Text.Trim());
        }
        catch (ArgumentNullException)
        {
          flag1 = false;
          errorMessage = StringTable.ReadString(5058);
        }
        catch (ArgumentOutOfRangeException)
        {
          flag1 = false;
          errorMessage = StringTable.ReadString(5109);
        }
        catch (ArgumentException)
        {
          flag1 = false;
          errorMessage = StringTable.ReadString(5239);
        }
        catch (Exception)
        {
          flag1 = false;
          errorMessage = StringTable.ReadString(5306);
        }
        if (flag1)
        {
          // With a valid host, both the user name and the password must be non-empty. Only the
          // port check follows, and only if they are.
          if (string.IsNullOrEmpty(this.lteGpsPasswordTextBox.Text) || string.IsNullOrEmpty(this.lteGpsUserNameTextBox.Text))
          {
            flag1 = false;
            errorMessage = StringTable.ReadString(5452);
          }
          else
          {
            ushort result;
            // Text that does not parse as a ushort leaves result at 0, which fails the range
            // check, as in the IP settings check; empty text skips it.
            bool flag2 = ushort.TryParse(this.lteGpsUdpPortTextBox.Text, out result) || !string.IsNullOrEmpty(this.lteGpsUdpPortTextBox.Text);
            if (flag2 && ((int) result < 1 || (int) result > (int) ushort.MaxValue))
            {
              flag1 = false;
              errorMessage = StringTable.ReadString(5586);
            }
          }
        }
      }
      return flag1;
    }

    private bool ValidateIpSettings(out string errorMessage)
    {
      bool flag1 = true;
      errorMessage = "";
      // Fails when the IP option is chosen and an address is typed but no port is given. The
      // checks below still run and may replace this message.
      if (this.ipAddressRadio.Checked && !string.IsNullOrEmpty(this.ipAddressBox.Text.Trim()) && string.IsNullOrEmpty(this.ipPortBox.Text.Trim()))
      {
        flag1 = false;
        errorMessage = StringTable.ReadString(5663);
      }
      // The address is resolved whenever it is non-empty, whether or not the IP option is
      // selected.
      if (!string.IsNullOrEmpty(this.ipAddressBox.Text.Trim()))
      {
        try
        {
          IPAddress[] hostAddresses = Dns.GetHostAddresses(this.ipAddressBox.Text.Trim());
        }
        catch (ArgumentNullException)
        {
          flag1 = false;
          errorMessage = StringTable.ReadString(5774);
        }
        catch (ArgumentOutOfRangeException)
        {
          flag1 = false;
          errorMessage = StringTable.ReadString(5833);
        }
        catch (ArgumentException)
        {
          flag1 = false;
          errorMessage = StringTable.ReadString(5971);
        }
        catch (Exception)
        {
          flag1 = false;
          errorMessage = StringTable.ReadString(6046);
        }
        if (flag1)
        {
          ushort result = ushort.MaxValue;
          // Because && binds before ||, flag2 is true exactly when the port text is non-empty, and
          // in that case TryParse has run. Empty text leaves result at MaxValue and skips the
          // range check.
          bool flag2 = !string.IsNullOrEmpty(this.ipPortBox.Text) && ushort.TryParse(this.ipPortBox.Text, out result) || !string.IsNullOrEmpty(this.ipPortBox.Text);
          // A port such as "8080" passes. "0", or text such as "70000" that fails to parse and so
          // sets result to 0, gives the port error.
          if (flag2 && ((int) result < 1 || (int) result > (int) ushort.MaxValue))
          {
            flag1 = false;
            errorMessage = StringTable.ReadString(6200);
          }
        }
      }
      return flag1;
    }

    private bool ValidateP25Settings(out string errorMessage)
    {
      bool flag = true;
      errorMessage = "";
      // Both checks always run, so when the COM port is empty and the baud rate is 0, errorMessage
      // holds the baud-rate text because it is set last.
      if (string.IsNullOrEmpty(this.p25Config.P25ComPort))
      {
        flag = false;
        errorMessage = StringTable.ReadString(6285);
      }
      // A baud rate of zero or below counts as unset.
      if (this.p25Config.P25BaudRate <= 0)
      {
        flag = false;
        errorMessage = StringTable.ReadString(6344);
      }
      return flag;
    }
  }
}
