/*
 * Serves as the XML root for a labelled list of voice-call logs, writing each entry as a
 * VoiceCallLog element inside a VoiceCallLogInformation wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RadioDiscoveryTool.ToKML;

namespace AliasEditor
{
    [XmlRoot("VoiceCallLogInformationList")]
    public class VoiceCallLogInformationList
    {
        public VoiceCallLogInformationList()
        {
            // Starts empty rather than null so callers can add entries at once.
            VoiceCallLogs = new List<VoiceCallLogInfo>();
            Label = string.Empty;
        }

        [XmlArray("VoiceCallLogInformation"), XmlArrayItemAttribute(typeof(VoiceCallLogInfo), ElementName = "VoiceCallLog")]
        public List<VoiceCallLogInfo> VoiceCallLogs;

        public string Label;
    }
}
