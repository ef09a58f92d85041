/*
 * Edits the form's P25 unit and talk group alias lists, and writes P25 and IDAS settings to disk.
 * The talk group grid handlers call SaveTalkGroupAlias, which gets an ID and alias from
 * ShowAliasDialog and changes p25Config.P25TalkGroupAliasList; the handlers then rebuild the grid
 * with LoadTalkGroupAliases. The alias lists in p25Config are the data the editor works on, and
 * the grid tables are refilled from them after each change. The two static save methods load the
 * stored settings and replace one configuration section. They keep the COM port and baud rate that
 * were already on disk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using RadioDiscoveryTool;

namespace AliasEditor
{
   public partial class AliasEditorForm : Form
   {
      private void OnP25TalkGroupAddClick(object sender, EventArgs e)
      {
        // The Add button goes straight into the add-alias dialog for a talk group before the
        // grid is filled.
        bool flag = this.SaveTalkGroupAlias(0, "");
        this.LoadTalkGroupAliases();
        // The reload above rebuilds the table, so the selection is set again here, after the table
        // is filled.
        this.p25TalkGroupTable.SelectLastRow();
      }

      private void OnP25TalkGroupRemoveClick(object sender, EventArgs e)
      {
        // Rows whose ID cell is null are skipped, so selecting only the grid's last row removes
        // nothing.
        foreach (DataGridViewRow selectedRow in (IEnumerable) this.p25TalkGroupTable.ResultsGrid.SelectedRows)
        {
          AliasEditorForm.P25GridRowFilterAlt rowFilter = new AliasEditorForm.P25GridRowFilterAlt();
          rowFilter.Row = selectedRow;
          if (rowFilter.Row.Cells[StringTable.ReadString(6555)].Value != null)
            this.p25Config.P25TalkGroupAliasList.RemoveAll(new Predicate<P25AliasInfo>(rowFilter.MatchesP25RowAlt));
        }
        // The grid is rebuilt from the list rather than deleting grid rows one by one.
        this.LoadTalkGroupAliases();
      }

      private void OnP25TalkGroupGridCellMouseClick(
        object sender,
        DataGridViewCellMouseEventArgs e)
      {
        // Only rows above the grid's final row are edited. Clicking the final row, or a header on
        // an empty grid (RowIndex -1 with a row count of 0), opens the dialog with ID 0, which
        // adds a new entry.
        if (e.RowIndex >= 0 && e.RowIndex + 1 < this.p25TalkGroupTable.ResultsGrid.Rows.Count)
        {
          DataGridViewCellCollection cells = this.p25TalkGroupTable.ResultsGrid.Rows[e.RowIndex].Cells;
          if (cells[StringTable.ReadString(6555)].Value != null && cells[StringTable.ReadString(4291)].Value != null)
          {
            // The unboxing cast works because LoadTalkGroupAliases stores the ID cell as an int
            // parsed from the string ID.
            bool flag = this.SaveTalkGroupAlias((int) cells[StringTable.ReadString(6555)].Value, cells[StringTable.ReadString(4291)].Value.ToString());
          }
        }
        else if (e.RowIndex + 1 == this.p25TalkGroupTable.ResultsGrid.Rows.Count)
          this.SaveTalkGroupAlias(0, "");
        // Reloads even when nothing changed, for example after a cancelled dialog or a header
        // click on a non-empty grid.
        this.LoadTalkGroupAliases();
      }

      private void LoadUnitAliases()
      {
        this.p25Grid.ResultTable.Clear();
        foreach (P25AliasInfo p25UnitAlias in this.p25Config.P25UnitAliasList)
        {
          DataRow row = this.p25Grid.ResultTable.NewRow();
          // IDs are kept as strings in the list. int.Parse throws a FormatException if any stored
          // ID is not a decimal integer.
          row[StringTable.ReadString(6529)] = (object) int.Parse(p25UnitAlias.ID);
          row[StringTable.ReadString(6544)] = (object) p25UnitAlias.Alias;
          this.p25Grid.ResultTable.Rows.Add(row);
        }
        // The secondary button is enabled only while the unit list has entries.
        if (this.p25Config.P25UnitAliasList.Count > 0)
          this.p25Grid.SetSecondaryButtonEnabled(true);
        else
          this.p25Grid.SetSecondaryButtonEnabled(false);
      }

      private void LoadTalkGroupAliases()
      {
        this.p25TalkGroupTable.ResultTable.Clear();
        foreach (P25AliasInfo talkGroupAlias in this.p25Config.P25TalkGroupAliasList)
        {
          DataRow row = this.p25TalkGroupTable.ResultTable.NewRow();
          row[StringTable.ReadString(6555)] = (object) int.Parse(talkGroupAlias.ID);
          row[StringTable.ReadString(4291)] = (object) talkGroupAlias.Alias;
          this.p25TalkGroupTable.ResultTable.Rows.Add(row);
        }
        if (this.p25Config.P25TalkGroupAliasList.Count > 0)
          this.p25TalkGroupTable.SetSecondaryButtonEnabled(true);
        else
          this.p25TalkGroupTable.SetSecondaryButtonEnabled(false);
      }

      /// <summary>
      /// ID 0 means add a new entry; any other ID edits the entry with that ID. Every path returns
      /// true, including a cancelled dialog and a rejected duplicate.
      /// </summary>
      private bool SaveUnitAlias(int id, string alias)
      {
        AliasEditorForm.P25NumericIdFilter idFilter = new AliasEditorForm.P25NumericIdFilter();
        idFilter.Number = id;
        bool isNewRecord = idFilter.Number == 0;
        uint newId;
        string newAlias;
        // The unit ID ceiling passed here is 16777213, and aliases are capped at 14 characters.
        if (this.ShowAliasDialog(StringTable.ReadString(6866), StringTable.ReadString(6866), 16777213, 14, idFilter.Number, alias, out newId, out newAlias))
        {
          AliasEditorForm.P25TextIdFilter textFilter = new AliasEditorForm.P25TextIdFilter();
          // The entered ID is compared and stored in its decimal string form.
          textFilter.Text = newId.ToString();
          string enteredAlias = newAlias;
          if (isNewRecord)
          {
            List<P25AliasInfo> p25AliasInfoList = this.p25Config.P25UnitAliasList.FindAll(new Predicate<P25AliasInfo>(textFilter.MatchesP25Text));
            if (p25AliasInfoList.Count != 0)
            {
              // Adding an ID that is already in the list does not create a second entry. Only if
              // the user answers Yes is the first match's alias overwritten; its ID stays the
              // same.
              if (DialogResult.Yes == this.ShowMessage(StringTable.ReadString(4814), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                p25AliasInfoList[0].Alias = enteredAlias;
            }
            else
            {
              P25AliasInfo p25AliasInfo = new P25AliasInfo()
              {
                ID = textFilter.Text,
                Alias = enteredAlias
              };
              this.p25Config.P25UnitAliasList.Add(p25AliasInfo);
            }
          }
          else
          {
            List<P25AliasInfo> p25AliasInfoList = this.p25Config.P25UnitAliasList.FindAll(new Predicate<P25AliasInfo>(idFilter.MatchesP25Number));
            if (p25AliasInfoList.Count > 0)
            {
              // The duplicate check runs only when the ID changed. For example, editing 42 to 57
              // while 57 exists shows the alert and leaves both entries untouched. Editing 42 and
              // keeping 42 skips the check and only updates the alias.
              if (textFilter.Text != idFilter.Number.ToString() && this.p25Config.P25UnitAliasList.FindAll(new Predicate<P25AliasInfo>(textFilter.MatchesP25TextAlt)).Count > 0)
              {
                this.ShowAlert(StringTable.ReadString(6913) + textFilter.Text + StringTable.ReadString(6954), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return true;
              }
              // Only the first matching entry is updated.
              p25AliasInfoList[0].ID = textFilter.Text;
              p25AliasInfoList[0].Alias = enteredAlias;
            }
          }
        }
        return true;
      }

      /// <summary>
      /// Mirrors SaveUnitAlias for the talk group list, with the same add, duplicate and edit
      /// rules.
      /// </summary>
      private bool SaveTalkGroupAlias(int id, string alias)
      {
        AliasEditorForm.P25NumericIdFilterAlt idFilter = new AliasEditorForm.P25NumericIdFilterAlt();
        idFilter.Number = id;
        bool isNewRecord = idFilter.Number == 0;
        uint newId;
        string newAlias;
        // The talk group ID ceiling passed here is 65535, with the same 14-character alias cap.
        if (this.ShowAliasDialog(StringTable.ReadString(7009), StringTable.ReadString(7009), 65535, 14, idFilter.Number, alias, out newId, out newAlias))
        {
          AliasEditorForm.P25TextIdFilterAlt textFilter = new AliasEditorForm.P25TextIdFilterAlt();
          textFilter.Text = newId.ToString();
          string enteredAlias = newAlias;
          if (isNewRecord)
          {
            List<P25AliasInfo> p25AliasInfoList = this.p25Config.P25TalkGroupAliasList.FindAll(new Predicate<P25AliasInfo>(textFilter.MatchesP25TextSecond));
            if (p25AliasInfoList.Count != 0)
            {
              if (DialogResult.Yes == this.ShowMessage(StringTable.ReadString(4814), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                p25AliasInfoList[0].Alias = enteredAlias;
            }
            else
            {
              P25AliasInfo p25AliasInfo = new P25AliasInfo()
              {
                ID = textFilter.Text,
                Alias = enteredAlias
              };
              this.p25Config.P25TalkGroupAliasList.Add(p25AliasInfo);
            }
          }
          else
          {
            List<P25AliasInfo> p25AliasInfoList = this.p25Config.P25TalkGroupAliasList.FindAll(new Predicate<P25AliasInfo>(idFilter.MatchesP25NumberAlt));
            if (p25AliasInfoList.Count > 0)
            {
              if (textFilter.Text != idFilter.Number.ToString() && this.p25Config.P25TalkGroupAliasList.FindAll(new Predicate<P25AliasInfo>(textFilter.MatchesP25TextThird)).Count > 0)
              {
                this.ShowAlert(StringTable.ReadString(6913) + textFilter.Text + StringTable.ReadString(6954), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return true;
              }
              p25AliasInfoList[0].ID = textFilter.Text;
              p25AliasInfoList[0].Alias = enteredAlias;
            }
          }
        }
        return true;
      }

      private bool ShowAliasDialog(string windowTitle, string titleText, int maxId, int maxAliasLength, int id, string alias, out uint resultId, out string resultAlias)
      {
        // The out values are filled in first, so a cancelled dialog hands back the incoming ID and
        // alias.
        resultId = (uint) id;
        string str = alias;
        // A null alias is returned as an empty string, but the dialog itself is given the raw
        // alias.
        if (alias == null)
          str = string.Empty;
        resultAlias = str;
        NumberInputDialog dialog = new NumberInputDialog();
        dialog.WindowTitle = windowTitle;
        dialog.TitleText = titleText;
        dialog.UseFixedLimit = false;
        // maxId is cast to uint. The callers pass positive ceilings, so the value is unchanged.
        dialog.MaxNumber = (uint) maxId;
        dialog.MaxNameLength = maxAliasLength;
        dialog.ResultNumber = (uint) id;
        dialog.ResultName = alias;
        // The dialog is modal over this form, and only OK counts as acceptance.
        bool flag = DialogResult.OK == dialog.ShowDialog((IWin32Window) this);
        if (flag)
        {
          resultId = dialog.ResultNumber;
          resultAlias = dialog.ResultName;
        }
        dialog.Close();
        // The dialog is disposed here because it is created fresh on each call.
        dialog.Dispose();
        return flag;
      }

      /// <summary>
      /// Stored settings are overwritten with a copy of the given configuration, except for the
      /// serial port fields.
      /// </summary>
      public static void SaveP25Configuration(
        RadioDiscoveryTool.P25ConfigurationItems configuration)
      {
        if (configuration == null)
          return;
        SettingsStore store = new SettingsStore();
        bool fileExists = false;
        // Nothing is written when the settings file fails to load; the new configuration is then
        // dropped. A missing file is first created with the defaults by LoadSettings.
        RDTSettings settings = store.LoadSettings(ref fileExists);
        if (fileExists && settings != null)
        {
          // The stored port and baud rate are read before the section is replaced so they survive
          // it. If the stored values are COM3 at 9600 and the argument holds COM5 at 19200, COM3
          // at 9600 is what gets saved.
          string p25ComPort = settings.P25Configuration.P25ComPort; // RDTSettings.P25Configuration.P25ComPort
          int p25BaudRate = settings.P25Configuration.P25BaudRate; // RDTSettings.P25Configuration.P25BaudRate
          settings.P25Configuration = new RadioDiscoveryTool.P25ConfigurationItems(configuration); // RDTSettings.P25Configuration = P25ConfigurationItems
          settings.P25Configuration.P25ComPort = p25ComPort; // RDTSettings.P25Configuration.P25ComPort
          settings.P25Configuration.P25BaudRate = p25BaudRate; // RDTSettings.P25Configuration.P25BaudRate
          store.SaveSettings(settings);
        }
      }

      /// <summary>
      /// Works the same way as SaveP25Configuration, but for the IDAS section. When settings fail
      /// to load, nothing is written.
      /// </summary>
      public static void SaveIdasConfiguration(
        RadioDiscoveryTool.IDASConfigurationItems configuration)
      {
        if (configuration == null)
          return;
        SettingsStore store = new SettingsStore();
        bool fileExists = false;
        RDTSettings settings = store.LoadSettings(ref fileExists);
        if (fileExists && settings != null)
        {
          string idasComPort = settings.IDASConfiguration.IDASComPort; // RDTSettings.IDASConfiguration.IDASComPort
          int idasBaudRate = settings.IDASConfiguration.IDASBaudRate; // RDTSettings.IDASConfiguration.IDASBaudRate
          // The stored IDAS port and baud rate, read above, are written back after this copy, so
          // the ones in the argument never reach disk.
          settings.IDASConfiguration = new RadioDiscoveryTool.IDASConfigurationItems(configuration); // RDTSettings.IDASConfiguration = IDASConfigurationItems
          settings.IDASConfiguration.IDASComPort = idasComPort; // RDTSettings.IDASConfiguration.IDASComPort
          settings.IDASConfiguration.IDASBaudRate = idasBaudRate; // RDTSettings.IDASConfiguration.IDASBaudRate
          store.SaveSettings(settings);
        }
      }

      /// <summary>
      /// Disposes the designer components container before the base form's own cleanup. On the
      /// finalizer path (disposing false) it is skipped.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
        if (disposing && this.components != null)
          this.components.Dispose();
        base.Dispose(disposing);
      }
   }
}
