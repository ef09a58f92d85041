/*
 * Points a shared HelpProvider at a help file and attaches topic keywords to controls. The
 * constructor sets the help namespace and keyword table, ShowHelp enables help on a control and
 * sets its topic keyword, and GetKeyword reads that keyword back from the provider.
 */
using System;
using System.Windows.Forms;

namespace AliasEditor
{
    enum KeywordIndex
    {
        Main = 0
    }

    class ContextHelper
    {
        private HelpProvider provider;
        private string[] keywords;

        public ContextHelper(HelpProvider helpProvider,
            string helpFile)
        {
            keywords = new[] {StringTable.ReadString(47889)};

            provider = helpProvider;
            provider.HelpNamespace = helpFile;
        }

        public void ShowHelp(Control control,
            KeywordIndex keyword)
        {
            try
            {
                provider.SetShowHelp(control, true);
                provider.SetHelpNavigator(control,
                    HelpNavigator.Topic);
                // The table holds one entry, so only KeywordIndex.Main (0) indexes it; any other
                // value throws, and the catch below logs it without rethrowing.
                provider.SetHelpKeyword(control,
                    keywords[(int) keyword]);
            }
            catch (Exception e)
            {
                DailyFileLog.WriteLog(
                    string.Format(StringTable.ReadString(47766),
                        control.Name, e.Message),
                    Mode.Enabled);
            }
        }

        public string GetKeyword(Control control)
        {
            return provider.GetHelpKeyword(control);
        }
    }
}
