/*
 * Builds one displayable status entry, either from a ParsedRecord plus a list of known status
 * messages, or from a semicolon-separated text line. Both paths replace numeric codes with text
 * from the Config tables when the code is in range, and they parse any GPS sentence into Position.
 * Matches decides whether two entries are alike, and Format writes the translated fields back out
 * as one line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace AliasEditor
{
    internal class StatusEntry
    {
        internal string TimeText;

        internal string Category;

        internal string Severity;

        internal string Message;

        internal string Details;

        internal string Source;

        internal DateTime? Timestamp;

        internal GpsPosition Position;

        private bool isLogged;

        /// <summary>
        /// Timestamp stays null until a parse supplies a valid time.
        /// </summary>
        internal StatusEntry()
        {
            Timestamp = null;
            isLogged = false;
        }

        internal bool IsLogged
        {
            get
            {
                return isLogged;
            }
            set
            {
                isLogged = value;
            }
        }

        /// <summary>
        /// A new GpsPosition is created, so the two entries never share one position object. When
        /// the other entry has no position, the current Position is left as it is.
        /// </summary>
        internal void CopyFrom(StatusEntry other)
        {
            TimeText = other.TimeText;
            Category = other.Category;
            Severity = other.Severity;
            Message = other.Message;
            Details = other.Details;
            Source = other.Source;
            Timestamp = other.Timestamp;
            isLogged = other.isLogged;
            if (other.Position != null)
            {
                Position = new GpsPosition();
                Position.CopyFrom(other.Position);
            }
        }

        internal void Populate(ParsedRecord record, List<RadioDiscoveryTool.StatusMsgInformation> statusMessages)
        {
            ushort number;

            TimeText = record.CreatedAtText;
            Timestamp = record.CreatedAt;

            Category = record.Registration;
            // A code is translated only when it parses as a ushort below the table size. For
            // example, "2" with three headers becomes Headers[2], while "7" or non-numeric text is
            // kept as written.
            if (ushort.TryParse(record.Registration, out number) && number < Config.Headers.Count())
            {
                Category = Config.Headers[number];
            }

            Severity = record.Antenna;
            if (ushort.TryParse(Severity, out number) && number < Config.Labels.Count())
            {
                Severity = Config.Labels[number];
            }

            // The status is trimmed before parsing. Codes 110 and 0 map to fixed string-table
            // texts, and other numbers take the alias of the first status message with that
            // number. Unmatched numbers and non-numeric text stay raw.
            Message = record.Status.Trim();
            if (ushort.TryParse(Message, out number))
            {
                if (number == 110)
                {
                    Message = StringTable.ReadString(27740);
                }
                else if (number == 0)
                {
                    Message = StringTable.ReadString(53121);
                }
                else if (statusMessages.Exists(m => m.StatusMsgNumber == number))
                {
                    RadioDiscoveryTool.StatusMsgInformation statusMessage = statusMessages.Find(m => m.StatusMsgNumber == number);
                    Message = statusMessage.StatusMsgAlias;
                }
            }

            Source = record.GpsType;
            if (ushort.TryParse(Source, out number) && number < Config.ErrorTexts.Count())
            {
                Source = Config.ErrorTexts[number];
            }

            // Position is replaced only when a GPS sentence is present.
            Details = record.GpsSentence;
            if (!string.IsNullOrEmpty(Details))
            {
                GpsFixParser parser = new GpsFixParser();
                Position = parser.ParseLine(Details);
            }
        }

        internal void ParseLine(string line)
        {
            char[] separators = new char[] { ';' };
            // Empty fields are dropped, so an empty field shifts the later ones left. For example,
            // "a;;b" gives two parts, not three.
            string[] parts = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            // At least six fields are needed. With fewer, the entry is left completely unchanged.
            if (parts.Count() > 5)
            {
                TimeText = parts[0].Trim();
                DateTime parsedTime;
                // Timestamp is set only if the text fits the string-table format exactly and is
                // not DateTime.MinValue.
                if (DateTime.TryParseExact(TimeText, StringTable.ReadString(45176), CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out parsedTime))
                {
                    if (parsedTime != DateTime.MinValue)
                    {
                        Timestamp = parsedTime;
                    }
                }

                ushort number;

                Category = parts[1].Trim();
                if (ushort.TryParse(Category, out number) && number < Config.Headers.Count())
                {
                    Category = Config.Headers[number];
                }

                Severity = parts[2].Trim();
                if (ushort.TryParse(Severity, out number) && number < Config.Labels.Count())
                {
                    Severity = Config.Labels[number];
                }

                // Unlike Populate, the message text is kept as read, with no status-number lookup.
                Message = parts[3].Trim();

                Source = parts[4].Trim();
                if (ushort.TryParse(Source, out number) && number < Config.ErrorTexts.Count())
                {
                    Source = Config.ErrorTexts[number];
                }

                Details = parts[5].Trim();
                if (!string.IsNullOrEmpty(Details))
                {
                    GpsFixParser parser = new GpsFixParser();
                    Position = parser.ParseLine(Details);
                }
            }
        }

        internal bool Matches(StatusEntry other)
        {
            bool result = true;
            // Only this entry's Source is checked against ErrorTexts[0] and ErrorTexts[3]. Any
            // other source never matches.
            if (Source.Contains(Config.ErrorTexts[0]) || Source.Contains(Config.ErrorTexts[3]))
            {
                if (Category != other.Category || Source != other.Source || Message != other.Message || Severity != other.Severity)
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }

            // After the text fields agree, the positions must either both be absent or describe
            // the same fix. If only one entry has a position, the match fails.
            if (result)
            {
                if (Position != null && other.Position != null)
                {
                    result = Position.IsSameFixAs(other.Position);
                }
                else if (Position != null || other.Position != null)
                {
                    result = false;
                }
            }
            return result;
        }

        internal string Format()
        {
            // Writes the six fields in parse order through a string-table format, using the
            // translated texts rather than the original codes.
            return string.Format(StringTable.ReadString(53483), TimeText, Category, Severity, Message, Source, Details);
        }
    }
}
