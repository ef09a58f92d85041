/*
 * Describes one recorded voice-call file: file metadata, radio identity, call type, frequency and
 * direction, and the nested VoiceCallInfo and VoiceCallDetails. Duration lives in a single
 * TimeSpan field that two properties expose: DurationOfFile for code and DurationOfFileTicks, a
 * long that XML stores under the element name DurationOfFile. The copy constructor copies the flat
 * values and builds new nested objects, so a copy can be edited without touching the original.
 */
using System;
using System.Xml;
using System.Xml.Serialization;


namespace RadioDiscoveryTool.ToKML
{
    [Serializable()]
    public class VoiceCallLogInfo
    {
        /// <summary>
        /// Single backing store for both duration properties, so setting either one changes what
        /// the other returns.
        /// </summary>
        private TimeSpan wavDataTime;

        public VoiceCallLogInfo()
        {
            // CreationDate, FileGenre, RadioESN and RadioSeries are not set here and stay null,
            // and the duration stays TimeSpan.Zero.
            FileName = string.Empty;            
            FileSize = string.Empty;
            LongFileName = string.Empty;
            ParentDir = string.Empty;
            WavFileStorageLocation = string.Empty;
            Title = string.Empty;
            TypeOfCall = string.Empty;
            FreqOfCall = string.Empty;
            CallDirection = string.Empty;
            CallInfo = new VoiceCallInfo();
            CallDetails = new VoiceCallDetails();
        }

        public VoiceCallLogInfo(VoiceCallLogInfo voiceCallToCopy)
        {
            FileName = voiceCallToCopy.FileName;
            FileSize = voiceCallToCopy.FileSize;
            LongFileName = voiceCallToCopy.LongFileName;
            ParentDir = voiceCallToCopy.ParentDir;
            WavFileStorageLocation = voiceCallToCopy.WavFileStorageLocation;
            // Both duration assignments write the same backing field, so the second one just
            // stores the same value again.
            DurationOfFile = voiceCallToCopy.DurationOfFile;
            DurationOfFileTicks = voiceCallToCopy.DurationOfFileTicks;
            CreationDate = voiceCallToCopy.CreationDate;
            FileGenre = voiceCallToCopy.FileGenre;
            Title = voiceCallToCopy.Title;
            RadioESN = voiceCallToCopy.RadioESN;
            RadioSeries = voiceCallToCopy.RadioSeries;
            TypeOfCall = voiceCallToCopy.TypeOfCall;
            FreqOfCall = voiceCallToCopy.FreqOfCall;
            CallDirection = voiceCallToCopy.CallDirection;
            // The nested objects are rebuilt through their copy constructors instead of sharing
            // references; a null argument throws NullReferenceException at the first member
            // access.
            CallInfo = new VoiceCallInfo(voiceCallToCopy.CallInfo);
            CallDetails = new VoiceCallDetails(voiceCallToCopy.CallDetails);
        }      
        public string FileName { get; set; }
        public string FileSize { get; set; }
        /// <summary>
        /// Left out of XML, so after deserialization this keeps the empty string set by the
        /// parameterless constructor.
        /// </summary>
        [XmlIgnore]
        public string LongFileName { get; set; }
        public string ParentDir { get; set; }
        public string WavFileStorageLocation { get; set; }

        /// <summary>
        /// Skipped by XML; the value travels through the ticks property below instead.
        /// </summary>
        [XmlIgnore]
        public TimeSpan DurationOfFile { get { return wavDataTime; } set { wavDataTime = value; } }

        /// <summary>
        /// Stores the duration as 100-nanosecond ticks, so 90 seconds is written as 900000000 and
        /// read back as new TimeSpan(900000000), which is 90 seconds.
        /// </summary>
        [XmlElement("DurationOfFile")]
        public long DurationOfFileTicks { get { return wavDataTime.Ticks; } set { wavDataTime = new TimeSpan(value); } }
        public string CreationDate { get; set; }
        public string FileGenre { get; set; }
        public string Title { get; set; }
        public string TypeOfCall { get; set; }
        public string FreqOfCall { get; set; }
        public string CallDirection { get; set; }

        public string RadioESN { get; set; }
        public string RadioSeries { get; set; }

        public VoiceCallInfo CallInfo { get; set; }
        public VoiceCallDetails CallDetails { get; set; }


    }
}
