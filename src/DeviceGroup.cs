/*
 * Keeps a list of DeviceEntry objects with one entry per report UnitId, and sends each incoming
 * ParsedRecord to its entry. CopyFrom deep-copies the entries and copies the Indices values, while
 * Reset empties both lists and clears Active but keeps Key, Id and Visible.
 */
using System;
using System.Collections.Generic;
using RadioDiscoveryTool;

namespace AliasEditor
{
    /// <summary>
    /// Groups device entries keyed by report UnitId. A new group starts with Id 1 and Key "1".
    /// </summary>
    internal class DeviceGroup
    {
        internal DeviceGroup()
        {
            this.Id = 1;
            this.Key = this.Id.ToString();
            this.Entries = new System.Collections.Generic.List<DeviceEntry>();
            this.active = false;
            this.visible = true;
            this.Indices = new System.Collections.Generic.List<int>();
        }

        internal bool Active
        {
            get
            {
                return this.active;
            }
            set
            {
                this.active = value;
            }
        }

        internal bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                this.visible = value;
            }
        }

        /// <summary>
        /// Each entry is deep-copied through DeviceEntry.CopyFrom, so changing the copy's histories
        /// leaves the source group unchanged.
        /// </summary>
        internal void CopyFrom(DeviceGroup other)
        {
            this.Key = other.Key;
            this.Id = other.Id;
            this.Active = other.Active;
            this.Visible = other.Visible;
            this.Entries.Clear();
            foreach (DeviceEntry sourceEntry in other.Entries)
            {
                DeviceEntry entryCopy = new DeviceEntry();
                entryCopy.CopyFrom(sourceEntry);
                this.Entries.Add(entryCopy);
            }
            this.Indices.Clear();
            foreach (int index in other.Indices)
            {
                this.Indices.Add(index);
            }
        }

        internal void Reset()
        {
            this.Active = false;
            this.Entries.Clear();
            this.Indices.Clear();
        }

        internal void AddOrUpdate(ParsedRecord report, System.Collections.Generic.List<RadioDiscoveryTool.StatusMsgInformation> statusMessages, System.Collections.Generic.List<RadioDiscoveryTool.AliasInformation> aliases)
        {
            DeviceGroup.FindFilter filter = new DeviceGroup.FindFilter();
            filter.Report = report;
            // Entries are matched on the report's UnitId, which Apply stores as the entry Key. This
            // makes each UnitId value one entry within the group.
            if (!this.Entries.Exists(new System.Predicate<DeviceEntry>(filter.MatchesKey)))
            {
                // For example, a first report with UnitId "42" finds no entry keyed "42", so a new
                // one is created. A later report with "42" reaches the Find below and is applied
                // to that same entry.
                DeviceEntry deviceEntry = new DeviceEntry();
                deviceEntry.Apply(filter.Report, statusMessages, aliases);
                this.Entries.Add(deviceEntry);
                return;
            }
            DeviceEntry existingEntry = this.Entries.Find(new System.Predicate<DeviceEntry>(filter.MatchesReportKey));
            existingEntry.Apply(filter.Report, statusMessages, aliases);
        }

        /// <summary>
        /// Only Key changes and Id keeps its old value, so afterwards Key need not equal Id's text.
        /// </summary>
        internal void SetLabel(string key, string text)
        {
            this.Key = key;
        }

        internal string Key;

        internal int Id;

        internal System.Collections.Generic.List<DeviceEntry> Entries;

        private bool active;

        private bool visible;

        /// <summary>
        /// Plain integers, copied by value in CopyFrom and emptied by Reset.
        /// </summary>
        internal System.Collections.Generic.List<int> Indices;

        /// <summary>
        /// Holds the incoming report for the Predicate callbacks. Both matchers compare entry Key
        /// to report UnitId.
        /// </summary>
        private sealed class FindFilter
        {
            internal bool MatchesKey(DeviceEntry entry)
            {
                return entry.Key == this.Report.UnitId;
            }

            internal bool MatchesReportKey(DeviceEntry entry)
            {
                return entry.Key == this.Report.UnitId;
            }

            /// <summary>
            /// Must be set before either matcher is passed to Exists or Find.
            /// </summary>
            public ParsedRecord Report;
        }
    }
}
