/*
 * Holds the per-call radio fields of one logged voice call plus its location, all as public
 * read-write properties that XML serialization can read and write, with a copy constructor for
 * making independent duplicates.
 */
using System;
using System.Xml.Serialization;

namespace RadioDiscoveryTool.ToKML
{
    [Serializable()]
    public class VoiceCallInfo
    {

        public VoiceCallInfo()
        { 
            // Every string starts empty rather than null, and the location starts as a fresh
            // object, so a new record can be used without null checks.
            this.LocalLatLong=new VoiceLatLongInfo();
            CallType = string.Empty;
            CallTo = string.Empty;
            CallFromUnit = string.Empty;
            CallTrkSite = string.Empty;
            CallRXRptr = string.Empty;
            CallDSqlCode = string.Empty;   
        }

        public VoiceCallInfo(VoiceCallInfo voiceInfoToCopy)
        {
            // Builds a new location object from the source's, so the copy never shares that
            // object; the strings can be shared because .NET strings are immutable.
            LocalLatLong = new VoiceLatLongInfo(voiceInfoToCopy.LocalLatLong);
            CallType = voiceInfoToCopy.CallType;
            CallTo = voiceInfoToCopy.CallTo;
            CallFromUnit = voiceInfoToCopy.CallFromUnit;
            CallTrkSite = voiceInfoToCopy.CallTrkSite;
            CallRXRptr = voiceInfoToCopy.CallRXRptr;
            CallDSqlCode = voiceInfoToCopy.CallDSqlCode;
        }

        public VoiceLatLongInfo LocalLatLong { get; set; }

        public string CallType { get; set; }
        public string CallTo { get; set; }
        public string CallFromUnit { get; set; }
        public string CallTrkSite { get; set; }
        public string CallRXRptr { get; set; }
        public string CallDSqlCode { get; set; }
    }
}
