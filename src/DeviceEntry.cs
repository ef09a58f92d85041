/*
 * Tracks one radio unit: its key, type code, resolved alias and name, plus a newest-first history
 * of StatusEntry reports. Apply sets the identity from a ParsedRecord and the alias list, then
 * hands the report to PushReport, which prepends a status, collapses an adjacent duplicate and
 * trims the history to 250. CopyFrom and MergeFrom move data between entries. BuildLogLines turns
 * history not yet logged into text lines, which SaveLog prepends to a file under a per-source,
 * per-key folder before PurgeOldFiles removes files created more than 45 days ago.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RadioDiscoveryTool;

namespace AliasEditor
{
    internal class DeviceEntry
    {
        /// <summary>
        /// A new entry starts enabled, not selected and not dirty, with an empty history and null
        /// identity fields.
        /// </summary>
        internal DeviceEntry()
        {
            this.History = new System.Collections.Generic.List<StatusEntry>();
            this.selected = false;
            this.dirty = false;
            this.enabled = true;
        }

        internal bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                this.selected = value;
            }
        }

        internal bool Dirty
        {
            get
            {
                return this.dirty;
            }
            set
            {
                this.dirty = value;
            }
        }

        internal bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                this.enabled = value;
            }
        }

        /// <summary>
        /// Makes a deep copy. Each StatusEntry is copied through StatusEntry.CopyFrom in the same
        /// order, so the two entries never share history objects, and clearing first replaces any
        /// earlier history.
        /// </summary>
        internal void CopyFrom(DeviceEntry other)
        {
            this.Key = other.Key;
            this.RawCode = other.RawCode;
            this.UnitId = other.UnitId;
            this.UnitAlias = other.UnitAlias;
            this.UnitName = other.UnitName;
            this.Selected = other.Selected;
            this.Dirty = other.Dirty;
            this.Enabled = other.Enabled;
            this.History.Clear();
            foreach (StatusEntry sourceEntry in other.History)
            {
                StatusEntry entryCopy = new StatusEntry();
                entryCopy.CopyFrom(sourceEntry);
                this.History.Add(entryCopy);
            }
        }

        /// <summary>
        /// Key takes the report's UnitId and RawCode its UnitType. UnitId and UnitAlias change only
        /// when Key parses as a ushort (0 to 65535), and UnitName changes only when RawCode parses,
        /// so otherwise the earlier values stay. For example, RawCode "4" gives UnitNames[4], while
        /// "20" leaves UnitName as "20". The report is always pushed last.
        /// </summary>
        internal void Apply(ParsedRecord report, System.Collections.Generic.List<RadioDiscoveryTool.StatusMsgInformation> statusMessages, System.Collections.Generic.List<RadioDiscoveryTool.AliasInformation> aliases)
        {
            this.Key = report.UnitId;
            this.RawCode = report.UnitType;
            ushort num;
            if (ushort.TryParse(this.Key, out num))
            {
                this.UnitId = num;
                // The alias is cleared before the lookup, so a unit missing from the alias list
                // ends with an empty alias rather than a stale one. When several aliases share a
                // UnitId, Find returns the first.
                this.UnitAlias = "";
                if (aliases.Exists(new System.Predicate<RadioDiscoveryTool.AliasInformation>(this.AliasExists)))
                {
                    RadioDiscoveryTool.AliasInformation aliasInformation = aliases.Find(new System.Predicate<RadioDiscoveryTool.AliasInformation>(this.AliasMatches));
                    this.UnitAlias = aliasInformation.UnitAlias;
                }
            }
            if (ushort.TryParse(this.RawCode, out num))
            {
                if (num < Config.UnitNames.Count<string>())
                {
                    this.UnitName = Config.UnitNames[num];
                }
                else
                {
                    this.UnitName = this.RawCode;
                }
            }
            this.PushReport(report, statusMessages);
        }

        internal void SetStatus(string status)
        {
        }

        /// <summary>
        /// Takes the enabled flag, alias, code and name from other but keeps this entry's Key and
        /// UnitId. The history is walked from oldest to newest and each item is pushed to the
        /// front. For other = [C,B,A] with C newest, pushes A, then B, then C, giving [C,B,A,
        /// existing...], with duplicate collapsing and the cap applied on each push.
        /// </summary>
        internal void MergeFrom(DeviceEntry other)
        {
            this.Enabled = other.Enabled;
            this.UnitAlias = other.UnitAlias;
            this.RawCode = other.RawCode;
            this.UnitName = other.UnitName;
            int count = other.History.Count;
            if (count > 0)
            {
                for (int i = 1; i <= count; i++)
                {
                    this.PushRecord(other.History[count - i]);
                }
            }
        }

        /// <summary>
        /// Builds a status from the report and inserts it at the front, marking the unit enabled.
        /// When the new front matches the previous front, the older copy is removed, so repeated
        /// identical reports collapse to one. Only adjacent entries are compared.
        /// </summary>
        internal void PushReport(ParsedRecord report, System.Collections.Generic.List<RadioDiscoveryTool.StatusMsgInformation> statusMessages)
        {
            this.Enabled = true;
            StatusEntry newLocationData = new StatusEntry();
            newLocationData.Populate(report, statusMessages);
            this.History.Insert(0, newLocationData);
            if (this.History.Count > 1)
            {
                if (this.History[0].Matches(this.History[1]))
                {
                    this.History.RemoveAt(1);
                }
            }
            // Each push adds exactly one item, so removing one oldest item when the count passes
            // 250 keeps the history at 250 or fewer.
            if (this.History.Count > 250)
            {
                this.History.RemoveAt(this.History.Count - 1);
            }
        }

        /// <summary>
        /// Works like PushReport but inserts a copy of an existing StatusEntry, and it leaves
        /// Enabled unchanged.
        /// </summary>
        internal void PushRecord(StatusEntry entry)
        {
            StatusEntry newLocationData = new StatusEntry();
            newLocationData.CopyFrom(entry);
            this.History.Insert(0, newLocationData);
            if (this.History.Count > 1)
            {
                if (this.History[0].Matches(this.History[1]))
                {
                    this.History.RemoveAt(1);
                }
            }
            if (this.History.Count > 250)
            {
                this.History.RemoveAt(this.History.Count - 1);
            }
        }

        /// <summary>
        /// Every line starts with a prefix formatted from a table string with the source name, Key,
        /// alias and unit name. The lines follow history order, newest first.
        /// </summary>
        internal System.Collections.Generic.List<string> BuildLogLines(string sourceName)
        {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            string prefix = string.Format(StringTable.ReadString(53292), new object[]
            {
                sourceName,
                this.Key,
                this.UnitAlias,
                this.UnitName
            });
            foreach (StatusEntry statusEntry in this.History)
            {
                // Only entries not yet marked IsLogged are emitted. Each emitted entry is then
                // marked, so calling this again returns only reports added since the last call.
                if (!statusEntry.IsLogged)
                {
                    string item = prefix + statusEntry.Format();
                    statusEntry.IsLogged = true;
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// The file name comes from the current UTC time formatted by a table string, plus the
        /// source and key. New lines are written first and the previous file text after them, so
        /// the file stays newest first. File.Create truncates the file, which is why the old
        /// content is read into memory first. Exceptions from directory creation, reading or
        /// writing reach the caller, and the purge is then skipped.
        /// </summary>
        internal void SaveLog(string sourceName, System.Collections.Generic.List<string> lines)
        {
            DateTime utcNow = DateTime.UtcNow;
            string dateText = utcNow.ToString(StringTable.ReadString(19965));
            string folder = Path.Combine(AppConstants.CommonDataPathE, StringTable.ReadString(53341) + sourceName + StringTable.ReadString(19993) + this.Key);
            string path = Path.Combine(folder, dateText + StringTable.ReadString(19993) + sourceName + StringTable.ReadString(19993) + this.Key + StringTable.ReadString(53350));
            if (!Directory.Exists(folder))
            {
                try
                {
                    Directory.CreateDirectory(folder);
                }
                catch
                {
                    throw;
                }
            }
            string oldText = "";
            try
            {
                if (File.Exists(path))
                {
                    oldText = File.ReadAllText(path);
                }
                using (FileStream fileStream = File.Create(path))
                {
                    using (StreamWriter streamWriter = new StreamWriter(fileStream))
                    {
                        foreach (string value in lines)
                        {
                            streamWriter.WriteLine(StringTable.ReadString(274), value);
                        }
                        if (!string.IsNullOrEmpty(oldText))
                        {
                            streamWriter.Write(oldText);
                        }
                    }
                }
                this.PurgeOldFiles(folder);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes the files that match the table pattern and whose UTC creation time is more than
        /// 45 days old. A failed delete is logged as an error and the loop moves on. Returns true
        /// when at least one file was deleted. GetFiles throws when the directory does not exist,
        /// which SaveLog avoids by creating it first.
        /// </summary>
        internal bool PurgeOldFiles(string directory)
        {
            bool result = false;
            foreach (System.IO.FileInfo fileInfo in new System.IO.DirectoryInfo(directory).GetFiles(StringTable.ReadString(53365)))
            {
                if (DateTime.UtcNow - fileInfo.CreationTimeUtc > TimeSpan.FromDays(45.0))
                {
                    try
                    {
                        File.Delete(fileInfo.FullName);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        DailyFileLog.WriteLog(string.Format(StringTable.ReadString(53382), fileInfo.Name, ex.Message), Mode.Error);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Apply uses this with Exists and AliasMatches with Find. Both compare against UnitId,
        /// which must already hold the newly parsed key.
        /// </summary>
        private bool AliasExists(RadioDiscoveryTool.AliasInformation alias)
        {
            return alias.UnitId == this.UnitId;
        }

        private bool AliasMatches(RadioDiscoveryTool.AliasInformation alias)
        {
            return alias.UnitId == this.UnitId;
        }

        /// <summary>
        /// The report's UnitId text, which DeviceGroup compares against to find this entry.
        /// </summary>
        internal string Key;

        /// <summary>
        /// The report's UnitType text, used as an index into Config.UnitNames when it is numeric.
        /// </summary>
        internal string RawCode;

        internal int UnitId;

        internal string UnitAlias;

        internal string UnitName;

        /// <summary>
        /// Newest first, with at most 250 items.
        /// </summary>
        internal System.Collections.Generic.List<StatusEntry> History;

        private bool selected;

        private bool dirty;

        private bool enabled;
    }
}
