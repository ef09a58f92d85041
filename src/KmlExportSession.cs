/*
 * Holds the settings and data for one KML export: a tab name, an output file name, a voice call
 * log list, a timeline control and a data table behind plain get/set properties, plus public
 * counters, a label flag and a scale factor that callers set directly.
 */
using System.Collections.Generic;
using System.Data;
using RadioDiscoveryTool;
using RadioDiscoveryTool.ToKML;

namespace AliasEditor
{
    internal class KmlExportSession
    {
        private string tabName;

        private string kmlFileName;

        private List<RadioDiscoveryTool.ToKML.VoiceCallLogInfo> voiceCallLogs;

        private TimelineControl timeline;

        private DataTable table;

        public int entryCount;

        public int pageIndex;

        public bool includeLabels;

        public double scaleFactor;

        public string TabName
        {
            get { return tabName; }
            set { tabName = value; }
        }

        public string KMLFileName
        {
            get { return kmlFileName; }
            set { kmlFileName = value; }
        }

        public List<RadioDiscoveryTool.ToKML.VoiceCallLogInfo> VoiceCallLogs
        {
            get { return voiceCallLogs; }
            set { voiceCallLogs = value; }
        }

        public TimelineControl Timeline
        {
            get { return timeline; }
            set { timeline = value; }
        }

        public DataTable Table
        {
            get { return table; }
            set { table = value; }
        }

        /// <summary>
        /// Starts with an empty log list and an empty file name, so callers can add to
        /// VoiceCallLogs or read KMLFileName without a null check; the tab name, timeline and table
        /// stay null until assigned.
        /// </summary>
        internal KmlExportSession()
        {
            VoiceCallLogs = new List<VoiceCallLogInfo>();
            KMLFileName = string.Empty;
            entryCount = 0;
            pageIndex = 0;
            includeLabels = false;
            scaleFactor = 0.0;
        }
    }
}
