/*
 * Compares a new set of page entries with the set kept from the previous call and writes the
 * difference to a single indented UTF-8 XML file as removed, added and changed sections.
 * SaveSnapshot collects the differences into lists in one of three modes, then serializes them.
 * WriteSection and WriteEntry write added groups and entries, and WriteRecordXml writes readings.
 * The fields placemarks and lastSnapshotFullCompare carry state between calls, so each save diffs
 * against the data passed to the last save that finished writing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace AliasEditor
{
    public partial class DiscoveryForm : Form
    {
        /// <summary>
        /// fullCompare picks the comparison depth: true compares every entry of each page, false
        /// compares only the first entry of each page.
        /// </summary>
        private void SaveSnapshot(Dictionary<string, PageEntry> data, bool fullCompare)
        {
            string appDataFile = Path.Combine(AppConstants.CommonDataPathH, StringTable.ReadString(21629));

            var settings = new XmlWriterSettings { Indent = true, Encoding = Encoding.UTF8 };
            var previous = this.placemarks;
            // A full reset happens when no snapshot has been saved yet or when the mode differs
            // from the last save. For example, a save with true followed by a save with false
            // resets.
            bool resetAll = !this.lastSnapshotFullCompare.HasValue || this.lastSnapshotFullCompare.Value != fullCompare;

            var removedGroups = new List<string>();
            var removedEntries = new List<string>();
            var addedGroups = new List<PageEntry>();
            var addedEntries = new List<Tuple<string, EntryRecord>>();
            var changes = new List<ChangeRecord>();
            var records = new List<ExportRecord>();

            if (resetAll)
            {
                // On reset, every previous key is listed as removed and every new page as added,
                // and no changes or records are collected.
                removedGroups.AddRange(previous.Keys);
                addedGroups.AddRange(data.Values);
            }
            else if (fullCompare)
            {
                foreach (var pair in previous)
                {
                    if (!data.ContainsKey(pair.Key))
                    {
                        removedGroups.Add(pair.Key);
                    }
                }

                foreach (var pair in data)
                {
                    PageEntry old;
                    if (!previous.TryGetValue(pair.Key, out old))
                    {
                        addedGroups.Add(pair.Value);
                    }
                    else
                    {
                        // A changed groupKey is recorded under the page key.
                        if (old.groupKey != pair.Value.groupKey)
                        {
                            changes.Add(new ChangeRecord { unitKey = pair.Key, unitId = pair.Value.groupKey });
                        }

                        // Removed entry keys go into the same list as removed page keys, and both
                        // are later written as the same element.
                        foreach (var entry in old.entries)
                        {
                            if (!pair.Value.entries.ContainsKey(entry.Key))
                            {
                                removedEntries.Add(entry.Key);
                            }
                        }

                        foreach (var entry in pair.Value.entries)
                        {
                            if (!old.entries.ContainsKey(entry.Key))
                            {
                                addedEntries.Add(Tuple.Create(pair.Key, entry.Value));
                            }
                            else
                            {
                                EntryRecord oldEntry;
                                // Entries present in both snapshots are compared only by
                                // valueName, and a change is recorded under the entry key.
                                if (old.entries.TryGetValue(entry.Key, out oldEntry) && oldEntry.valueName != entry.Value.valueName)
                                {
                                    changes.Add(new ChangeRecord { unitKey = entry.Key, unitId = entry.Value.valueName });
                                }
                                // The reading of every entry present in both snapshots is
                                // collected, whether or not its valueName changed.
                                records.Add(entry.Value.reading);
                            }
                        }
                    }
                }
            }
            else
            {
                // In this mode, entries added to or removed from an existing page are not
                // detected. Only page additions and removals, groupKey changes and the first entry
                // are checked.
                foreach (var pair in previous)
                {
                    if (!data.ContainsKey(pair.Key))
                    {
                        removedGroups.Add(pair.Key);
                    }
                }

                foreach (var pair in data)
                {
                    PageEntry old;
                    if (!previous.TryGetValue(pair.Key, out old))
                    {
                        addedGroups.Add(pair.Value);
                    }
                    else
                    {
                        if (old.groupKey != pair.Value.groupKey)
                        {
                            changes.Add(new ChangeRecord { unitKey = pair.Key, unitId = pair.Value.groupKey });
                        }

                        var first = pair.Value.entries.Values.FirstOrDefault();
                        var oldFirst = old.entries.Values.FirstOrDefault();
                        // Whichever entry each dictionary enumerates first is compared, and the
                        // change is keyed by the new first entry's key. If either page has no
                        // entries, nothing is compared.
                        if (first != null && oldFirst != null && first.valueName != oldFirst.valueName)
                        {
                            changes.Add(new ChangeRecord { unitKey = first.key, unitId = first.valueName });
                        }
                        // Only here is a null reading skipped. The full-compare path adds readings
                        // without this check.
                        if (first != null && first.reading != null)
                        {
                            records.Add(first.reading);
                        }
                    }
                }
            }

            // The file at appDataFile is created or overwritten on each call. If writing throws,
            // the fields updated at the end stay unchanged, so the next call diffs against the
            // same previous data.
            using (var writer = XmlWriter.Create(appDataFile, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(StringTable.ReadString(21666), StringTable.ReadString(21673));
                writer.WriteStartElement(StringTable.ReadString(21734));
                writer.WriteStartElement(StringTable.ReadString(21771));
                writer.WriteElementString(StringTable.ReadString(21784), AppConstants.DataPathM);

                if (removedGroups.Count > 0 || removedEntries.Count > 0)
                {
                    writer.WriteStartElement(StringTable.ReadString(21805));
                    // Duplicates are dropped with Distinct. Entry keys are written before page
                    // keys, each using the same element and attribute.
                    foreach (var name in removedEntries.Distinct())
                    {
                        writer.WriteStartElement(StringTable.ReadString(21818));
                        writer.WriteAttributeString(StringTable.ReadString(21831), name);
                        writer.WriteEndElement();
                    }
                    foreach (var name in removedGroups.Distinct())
                    {
                        writer.WriteStartElement(StringTable.ReadString(21818));
                        writer.WriteAttributeString(StringTable.ReadString(21831), name);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }

                if (addedGroups.Count > 0 || addedEntries.Count > 0)
                {
                    writer.WriteStartElement(StringTable.ReadString(3381));
                    if (addedGroups.Count > 0)
                    {
                        writer.WriteStartElement(StringTable.ReadString(21848));
                        writer.WriteAttributeString(StringTable.ReadString(21831), StringTable.ReadString(21224));
                        // New pages are written in groupKey order inside one wrapper element.
                        foreach (var group in addedGroups.OrderBy(g => g.groupKey))
                        {
                            WriteSection(writer, group);
                        }
                        writer.WriteEndElement();
                    }

                    // Added entries are grouped by the key of the page that owns them and are
                    // written in valueName order within each page.
                    foreach (var group in addedEntries.GroupBy(t => t.Item1))
                    {
                        writer.WriteStartElement(StringTable.ReadString(21818));
                        writer.WriteAttributeString(StringTable.ReadString(21831), group.Key);
                        foreach (var added in group.OrderBy(t => t.Item2.valueName))
                        {
                            WriteEntry(writer, added.Item2);
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }

                if (changes.Count > 0 || records.Count > 0)
                {
                    writer.WriteStartElement(StringTable.ReadString(21865));
                    // Only the last change per unitKey is kept. If a page key and an entry key are
                    // equal, the entry change wins because it was added later.
                    foreach (var change in changes.GroupBy(c => c.unitKey).Select(g => g.Last()))
                    {
                        writer.WriteStartElement(StringTable.ReadString(21818));
                        writer.WriteAttributeString(StringTable.ReadString(21831), change.unitKey);
                        writer.WriteElementString(StringTable.ReadString(21878), change.unitId);
                        writer.WriteEndElement();
                    }
                    // Records are deduplicated by unitId with the last one kept, and are written
                    // with the flag set to true.
                    foreach (var record in records.GroupBy(r => r.unitId).Select(g => g.Last()))
                    {
                        WriteRecordXml(writer, record, true);
                    }
                    writer.WriteEndElement();
                }

                // These three closings match the three elements opened after WriteStartDocument.
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            // The new data becomes the baseline for the next call, together with the mode used.
            this.placemarks = data;
            this.lastSnapshotFullCompare = fullCompare;
        }

        /// <summary>
        /// Writes one page as an element with its groupName attribute and groupKey child, followed
        /// by its entries in order of their reading time.
        /// </summary>
        private static void WriteSection(XmlWriter writer, PageEntry section)
        {
            writer.WriteStartElement(StringTable.ReadString(21818));
            writer.WriteAttributeString(StringTable.ReadString(21887), section.groupName);
            writer.WriteElementString(StringTable.ReadString(21878), section.groupKey);

            foreach (var entry in section.entries.Values.OrderBy(e => e.reading.time))
            {
                WriteEntry(writer, entry);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one entry with its key attribute and valueName child, then a nested element
        /// holding a fixed child value and the entry's reading, written with the flag set to false.
        /// </summary>
        private static void WriteEntry(XmlWriter writer, EntryRecord entry)
        {
            writer.WriteStartElement(StringTable.ReadString(21818));
            writer.WriteAttributeString(StringTable.ReadString(21887), entry.key);
            writer.WriteElementString(StringTable.ReadString(21878), entry.valueName);
            writer.WriteStartElement(StringTable.ReadString(21818));
            writer.WriteElementString(StringTable.ReadString(21878), StringTable.ReadString(156));
            WriteRecordXml(writer, entry.reading, false);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
