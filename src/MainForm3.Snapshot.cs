/*
 * Writes an XML delta between the channel sections saved last time and the sections passed in now,
 * so only removals, additions, renames and changed records reach the file. SaveSections first
 * fills six lists by comparing against the savedSections field, then writes them under a fixed
 * header, using WriteSection and WriteSetting for new entries and WriteAliasElement for records.
 * The fields savedSections and lastSnapshotFullCompare carry state between calls and are updated
 * only after the file has been written. Element and attribute names all come from StringTable
 * lookups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace AliasEditor
{
    public partial class MainForm3 : Form
    {
        /// <summary>
        /// fullCompare chooses between comparing every alias of a surviving section and comparing
        /// only its first alias; each call rewrites the whole file rather than appending to it.
        /// </summary>
        private void SaveSections(
            Dictionary<string, ChannelEntry> sections,
            bool fullCompare)
        {
            // The target sits under AppConstants.CommonDataPathG with a name read from the string
            // table; XmlWriter.Create below replaces any existing file at this path.
            string filePath = Path.Combine(
                AppConstants.CommonDataPathG,
                StringTable.ReadString(21629));

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = Encoding.UTF8;

            // previous is the snapshot from the last successful save; it is only read here, and
            // sections replaces it at the end.
            Dictionary<string, ChannelEntry> previous = savedSections;
            // The mode of the last save is kept in lastSnapshotFullCompare, and null means nothing has
            // been saved yet. A full resend happens on the first save and whenever fullCompare
            // differs from the previous call, because the two diff modes produce different record
            // sets and cannot be mixed.
            bool resendAll = lastSnapshotFullCompare == null
                || lastSnapshotFullCompare.Value != fullCompare;

            // The six lists collect the delta; each XML block below is written only when its lists
            // are non-empty, so an unchanged snapshot yields just the header elements.
            List<string> removedSections = new List<string>();
            List<string> removedAliases = new List<string>();
            List<ChannelEntry> addedSections = new List<ChannelEntry>();
            List<Tuple<string, GroupEntry>> addedAliases = new List<Tuple<string, GroupEntry>>();
            List<AliasEntry> renamed = new List<AliasEntry>();
            List<ExportRecord> changedRecords = new List<ExportRecord>();

            if (resendAll)
            {
                // On a resend nothing is compared: every previously saved key is listed as removed
                // and every current section as added. For example, after a full save of sections A
                // and B, a call with fullCompare false and sections A and C removes A and B and
                // adds A and C.
                removedSections.AddRange(previous.Keys);
                addedSections.AddRange(sections.Values);
            }
            else if (fullCompare)
            {
                // A section counts as removed only when its key is gone entirely; with previous
                // A,B and current A,C, B is removed, C is added and A is compared alias by alias
                // below.
                foreach (KeyValuePair<string, ChannelEntry> oldSection in previous)
                {
                    if (!sections.ContainsKey(oldSection.Key))
                    {
                        removedSections.Add(oldSection.Key);
                    }
                }

                foreach (KeyValuePair<string, ChannelEntry> newSection in sections)
                {
                    ChannelEntry oldEntry;
                    if (!previous.TryGetValue(newSection.Key, out oldEntry))
                    {
                        addedSections.Add(newSection.Value);
                    }
                    else
                    {
                        // A changed section description is reported as a rename keyed by the
                        // section key.
                        if (oldEntry.Description != newSection.Value.Description)
                        {
                            renamed.Add(new AliasEntry
                            {
                                Key = newSection.Key,
                                Name = newSection.Value.Description
                            });
                        }

                        // Aliases dropped from a surviving section are collected by alias key
                        // alone, without their section key.
                        foreach (KeyValuePair<string, GroupEntry> oldAlias in oldEntry.Aliases)
                        {
                            if (!newSection.Value.Aliases.ContainsKey(oldAlias.Key))
                            {
                                removedAliases.Add(oldAlias.Key);
                            }
                        }

                        foreach (KeyValuePair<string, GroupEntry> newAlias in newSection.Value.Aliases)
                        {
                            // New aliases keep their section key in the tuple so they can be
                            // grouped under that section when written.
                            if (!oldEntry.Aliases.ContainsKey(newAlias.Key))
                            {
                                addedAliases.Add(Tuple.Create(newSection.Key, newAlias.Value));
                            }
                            else
                            {
                                GroupEntry oldGroup;
                                if (oldEntry.Aliases.TryGetValue(newAlias.Key, out oldGroup))
                                {
                                    if (oldGroup.Label != newAlias.Value.Label)
                                    {
                                        renamed.Add(new AliasEntry
                                        {
                                            Key = newAlias.Key,
                                            Name = newAlias.Value.Label
                                        });
                                    }
                                }

                                // Every alias present in both snapshots queues its record, whether
                                // or not its label or record differs, so the change block repeats
                                // all surviving aliases in this mode.
                                changedRecords.Add(newAlias.Value.Record);
                            }
                        }
                    }
                }
            }
            else
            {
                // This mode repeats the section-level comparison but looks at only one alias per
                // section and never fills removedAliases or addedAliases.
                foreach (KeyValuePair<string, ChannelEntry> oldSection in previous)
                {
                    if (!sections.ContainsKey(oldSection.Key))
                    {
                        removedSections.Add(oldSection.Key);
                    }
                }

                foreach (KeyValuePair<string, ChannelEntry> newSection in sections)
                {
                    ChannelEntry oldEntry;
                    if (!previous.TryGetValue(newSection.Key, out oldEntry))
                    {
                        addedSections.Add(newSection.Value);
                    }
                    else
                    {
                        if (oldEntry.Description != newSection.Value.Description)
                        {
                            renamed.Add(new AliasEntry
                            {
                                Key = newSection.Key,
                                Name = newSection.Value.Description
                            });
                        }

                        // FirstOrDefault takes whichever alias the dictionary enumerates first, or
                        // null for a section with no aliases; a rename is reported only when both
                        // sides have one, keyed by the new alias's Id.
                        GroupEntry newFirst = newSection.Value.Aliases.Values.FirstOrDefault();
                        GroupEntry oldFirst = oldEntry.Aliases.Values.FirstOrDefault();
                        if (newFirst != null && oldFirst != null)
                        {
                            if (newFirst.Label != oldFirst.Label)
                            {
                                renamed.Add(new AliasEntry
                                {
                                    Key = newFirst.Id,
                                    Name = newFirst.Label
                                });
                            }
                        }

                        // The first alias's record is queued even when its label is unchanged; a
                        // section with no aliases, or whose first alias has no record, adds
                        // nothing.
                        if (newFirst != null && newFirst.Record != null)
                        {
                            changedRecords.Add(newFirst.Record);
                        }
                    }
                }
            }

            // The using block disposes the writer, which closes the file even if writing throws
            // partway.
            using (XmlWriter writer = XmlWriter.Create(filePath, settings))
            {
                writer.WriteStartDocument();
                // The root and the two elements opened next stay open for the whole document and
                // are closed in reverse order by the three WriteEndElement calls at the end.
                writer.WriteStartElement(StringTable.ReadString(21666), StringTable.ReadString(21673));

                writer.WriteStartElement(StringTable.ReadString(21734));
                writer.WriteStartElement(StringTable.ReadString(21771));
                writer.WriteElementString(
                    StringTable.ReadString(21784),
                    AppConstants.DataPathM);

                // Alias keys are written before section keys, both as the same element and
                // attribute; Distinct drops repeats, such as one alias key removed from two
                // sections.
                if (removedSections.Count > 0 || removedAliases.Count > 0)
                {
                    writer.WriteStartElement(StringTable.ReadString(21805));

                    foreach (string aliasKey in removedAliases.Distinct())
                    {
                        writer.WriteStartElement(StringTable.ReadString(21818));
                        writer.WriteAttributeString(StringTable.ReadString(21831), aliasKey);
                        writer.WriteEndElement();
                    }

                    foreach (string sectionKey in removedSections.Distinct())
                    {
                        writer.WriteStartElement(StringTable.ReadString(21818));
                        writer.WriteAttributeString(StringTable.ReadString(21831), sectionKey);
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }

                if (addedSections.Count > 0 || addedAliases.Count > 0)
                {
                    // New sections go into one wrapper element ordered by GetGroupDescription; new
                    // aliases are then grouped by GetTupleKey, each group written as an element
                    // carrying the group key with its aliases ordered by GetTupleLabel.
                    writer.WriteStartElement(StringTable.ReadString(3381));

                    if (addedSections.Count > 0)
                    {
                        writer.WriteStartElement(StringTable.ReadString(21848));
                        writer.WriteAttributeString(StringTable.ReadString(21831), StringTable.ReadString(21224));

                        foreach (ChannelEntry section in addedSections.OrderBy(AliasFilterCache.Instance.GetGroupDescription))
                        {
                            WriteSection(writer, section);
                        }

                        writer.WriteEndElement();
                    }

                    foreach (IGrouping<string, Tuple<string, GroupEntry>> group in addedAliases.GroupBy(AliasFilterCache.Instance.GetTupleKey))
                    {
                        writer.WriteStartElement(StringTable.ReadString(21818));
                        writer.WriteAttributeString(StringTable.ReadString(21831), group.Key);

                        foreach (Tuple<string, GroupEntry> item in group.OrderBy(AliasFilterCache.Instance.GetTupleLabel))
                        {
                            WriteSetting(writer, item.Item2);
                        }

                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }

                if (renamed.Count > 0 || changedRecords.Count > 0)
                {
                    writer.WriteStartElement(StringTable.ReadString(21865));

                    // Renames are grouped by GetKeyValue and reduced to one entry per group by
                    // LastKeyEntry, so a key reported more than once yields one element.
                    foreach (AliasEntry entry in renamed.GroupBy(AliasFilterCache.Instance.GetKeyValue).Select(AliasFilterCache.Instance.LastKeyEntry))
                    {
                        writer.WriteStartElement(StringTable.ReadString(21818));
                        writer.WriteAttributeString(StringTable.ReadString(21831), entry.Key);
                        writer.WriteElementString(StringTable.ReadString(21878), entry.Name);
                        writer.WriteEndElement();
                    }

                    // Records are likewise reduced to one per GetRecordUnitId group and written
                    // with the flag true, unlike the false used for records nested inside new
                    // aliases.
                    foreach (ExportRecord record in changedRecords.GroupBy(AliasFilterCache.Instance.GetRecordUnitId).Select(AliasFilterCache.Instance.LastRecord))
                    {
                        WriteAliasElement(writer, record, true);
                    }

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            // The saved state moves forward only after the writer is disposed without error; if
            // writing throws, the next call still diffs against the older snapshot. The dictionary
            // reference is stored, not copied, so later changes the caller makes to it also change
            // the baseline.
            savedSections = sections;
            lastSnapshotFullCompare = fullCompare;
        }

        /// <summary>
        /// Writes one new section as an element with its Code attribute and Description child,
        /// followed by each of its aliases in the order GetRecordTime gives.
        /// </summary>
        private static void WriteSection(XmlWriter writer, ChannelEntry section)
        {
            writer.WriteStartElement(StringTable.ReadString(21818));
            writer.WriteAttributeString(StringTable.ReadString(21887), section.Code);
            writer.WriteElementString(StringTable.ReadString(21878), section.Description);

            foreach (GroupEntry alias in section.Aliases.Values.OrderBy(AliasFilterCache.Instance.GetRecordTime))
            {
                WriteSetting(writer, alias);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an alias element holding its Id and Label, then a nested element containing a
        /// fixed string-table value and the alias record.
        /// </summary>
        private static void WriteSetting(XmlWriter writer, GroupEntry alias)
        {
            writer.WriteStartElement(StringTable.ReadString(21818));
            writer.WriteAttributeString(StringTable.ReadString(21887), alias.Id);
            writer.WriteElementString(StringTable.ReadString(21878), alias.Label);
            writer.WriteStartElement(StringTable.ReadString(21818));
            writer.WriteElementString(StringTable.ReadString(21878), StringTable.ReadString(156));

            WriteAliasElement(writer, alias.Record, false);

            // The nested element is closed first, then the alias element, keeping the two levels
            // balanced.
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
