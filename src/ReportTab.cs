/*
 * Holds per-tab state that MainForm4 finds by TabName: the samples, the table built from them, and
 * the control showing it.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace AliasEditor
{
    public class ReportTab
    {
        public TabPage tabPage;
        public TimelineControl timeline;
        public DataTable table;
        public string TabName;
        public List<BatterySample> samples = new List<BatterySample>();
    }
}
