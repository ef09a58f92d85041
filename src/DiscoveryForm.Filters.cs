/*
 * Predicate and worker classes that DiscoveryForm builds to carry values into lambdas-style
 * callbacks: matching call records, data rows or alias entries by ID, testing closeness in time,
 * applying a checked state, and turning history entries into position records. Each class is
 * filled through its public fields before its method runs. The method reads only those fields and,
 * where present, the Owner form. UnitQuery.BuildUnitRecord is the main path: it tests a history
 * entry step by step and returns either null or a filled UnitRecord.
 */
using RadioDiscoveryTool;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace AliasEditor
{
  public partial class DiscoveryForm : Form
  {
        private delegate void MessageHandler(DeviceMessageEventArgs msg);

        private sealed class UnitTimeFilter
        {
            // Fields
            public string UnitIdToMatch;
            public DateTime ReferenceTime;

            // Methods
            public UnitTimeFilter()
            {
            }
            internal bool MatchesUnitId(UnitCallRecord record)
            {
                // Null records never match. The string comparison is ordinal and case-sensitive,
                // so "A12" and "a12" differ.
                return ((record != null) && (record.UnitId == this.UnitIdToMatch));
            }
            internal bool IsWithinTwoSeconds(UnitCallRecord record)
            {
                // Duration makes the window symmetric: a record 1.5 s before or after
                // ReferenceTime passes, exactly 2 s passes, and 2.5 s fails. The record must not
                // be null.
                return ((this.ReferenceTime - record.Time).Duration() <= TimeSpan.FromSeconds(2.0));
            }
        }

        private delegate void RefreshCallback();

        private sealed class TalkGroupRowFilter
        {
            // Fields
            public DiscoveryForm Owner;
            public string UnitIdToMatch;
            public DateTime ReferenceTime;

            // Methods
            public TalkGroupRowFilter()
            {
            }
            internal bool MatchesUnitRow(DataRow row)
            {
                // The row's unit text goes through Owner.ExtractBaseAlias before comparing, so
                // UnitIdToMatch must already be in that reduced form.
                return (this.Owner.ExtractBaseAlias(row.Field<string>(StringTable.ReadString(4282))) == this.UnitIdToMatch);
            }
            internal bool IsRowWithinTwoSeconds(DataRow row)
            {
                // Field<DateTime> throws on a DBNull cell, so every row tested needs a time value.
                return ((this.ReferenceTime - row.Field<DateTime>(StringTable.ReadString(1139))).Duration() <= TimeSpan.FromSeconds(2.0));
            }
        }

        /// <summary>
        /// Same row test as UnitRowCheck and InsertPageContext; only the field names differ.
        /// </summary>
        private sealed class AddPageContext
        {
            // Fields
            public string UnitIdToFind;
            public DiscoveryForm Owner;

            // Methods
            public AddPageContext()
            {
            }
            internal bool MatchesRowUnitId(DataRow row)
            {
                return (this.Owner.ExtractBaseAlias(row.Field<string>(StringTable.ReadString(4282))) == this.UnitIdToFind);
            }
        }

        private sealed class UnitRowCheck
        {
            // Fields
            public string UnitIdToCheck;
            public DiscoveryForm Owner;

            // Methods
            public UnitRowCheck()
            {
            }
            internal bool RowHasUnitId(DataRow row)
            {
                return (this.Owner.ExtractBaseAlias(row.Field<string>(StringTable.ReadString(4282))) == this.UnitIdToCheck);
            }
        }

        private sealed class InsertPageContext
        {
            // Fields
            public string UnitIdToVerify;
            public DiscoveryForm Owner;

            // Methods
            public InsertPageContext()
            {
            }
            internal bool RowMatchesUnitId(DataRow row)
            {
                return (this.Owner.ExtractBaseAlias(row.Field<string>(StringTable.ReadString(4282))) == this.UnitIdToVerify);
            }
        }

        private sealed class ColumnCheckContext
        {
            // Fields
            public DiscoveryForm Owner;
            public bool IsEnabled;

            // Methods
            public ColumnCheckContext()
            {
            }
            /// <summary>
            /// Forwards the captured flag to the form, so this parameterless method can be passed
            /// where no arguments are allowed.
            /// </summary>
            internal void Run()
            {
                this.Owner.ApplyCheckedState(this.IsEnabled);
            }
        }

        private sealed class UnitQuery
        {
            // Fields
            public HashSet<string> AllowedUnitIds;
            public GpsFixParser PositionParser;
            public DiscoveryForm Owner;

            // Methods
            public UnitQuery()
            {
            }
            /// <summary>
            /// Returns null for anything that should not become a position: responses without the GPS marker (id 554),
            /// units outside AllowedUnitIds, and fixes without valid latitude and longitude.
            /// </summary>
            internal UnitRecord BuildUnitRecord(HistoryEntry entry)
            {
                // Item2 carries the response and Item1 the emergency flag that ends up in the
                // record.
                ExtendedResponse response = entry.Item2 as ExtendedResponse;
                if ((response == null) || (response.ArgumentThree != StringTable.ReadString(554)))
                {
                    return null;
                }
                // RawUnitId keeps the full ValueText, while the filter and UnitId use the reduced
                // alias.
                string unitID = this.Owner.ExtractBaseAlias(response.ValueText);
                if (!this.AllowedUnitIds.Contains(unitID))
                {
                    return null;
                }
                // Trim strips every leading and trailing double quote, so "\"abc\"" is parsed as
                // abc.
                GpsPosition location = this.PositionParser.ParseLine(response.QuotedValue.Trim(new char[] {'"'}));
                if (((location == null) || !location.IsLatValid) || !location.IsLongValid)
                {
                    return null;
                }
                UnitCallRecord nearest = this.Owner.FindNearestRecord(unitID, this.Owner.FormatId(response.Channel), response.Timestamp);
                if (nearest != null)
                {
                    // With a null nearest record, or one at exactly the response's timestamp, the
                    // entry is kept. An affirmative nearest record at any other time drops it.
                    if (DiscoveryForm.IsAffirmative(nearest.Message) && (nearest.Time != response.Timestamp))
                    {
                        return null;
                    }
                }
                // Stays empty when the fix has no valid altitude.
                string altitude = string.Empty;
                if (location.IsAltValid)
                {
                    if (this.Owner.configuration.DisplayAsImperialMeasurements)
                    {
                        // Imperial values are converted and rounded to two places before
                        // formatting, so a converted 12.346 becomes 12.35; the metric branch does
                        // not round.
                        altitude = Math.Round(location.Altitude * AppConstants.MetersToFeet, 2).ToString(StringTable.ReadString(19665)) + StringTable.ReadString(19670);
                    }
                    else
                    {
                        altitude = location.Altitude.ToString(StringTable.ReadString(19665)) + StringTable.ReadString(19677);
                    }
                }
                // A null fix description becomes an empty string. Both coordinate texts use the
                // same format string as each other.
                return new UnitRecord { 
                        RawUnitId = response.ValueText, UnitId = unitID, TalkGroup = this.Owner.FormatId(response.Channel), TalkGroupName = this.Owner.GetTalkGroupAlias(response.Channel), EventTime = response.Timestamp, Latitude = location.Latitude, 
                        Longitude = location.Longitude, LatitudeText = location.Latitude.ToString(StringTable.ReadString(19660)), LongitudeText = location.Longitude.ToString(StringTable.ReadString(19660)), Altitude = altitude, GPSFix = !string.IsNullOrEmpty(location.GpsFixDescription) ? location.GpsFixDescription : string.Empty, 
                        RSSI = response.ArgumentTwo, Emergency = entry.Item1
                 };
            }
        }

        private sealed class AliasIdFilter
        {
            // Fields
            public string AliasIdToMatch;

            // Methods
            public AliasIdFilter()
            {
            }
            internal bool MatchesAliasId(IDASAliasInfo alias)
            {
                // Ordinal, case-sensitive match; AliasIdCheck below does the same test.
                return (alias.ID == this.AliasIdToMatch);
            }
        }

        private sealed class AliasIdCheck
        {
            // Fields
            public string AliasIdToCheck;

            // Methods

            public AliasIdCheck()
            {
            }
            internal bool HasAliasId(IDASAliasInfo alias)
            {
                return (alias.ID == this.AliasIdToCheck);
            }
        }
    }
}
