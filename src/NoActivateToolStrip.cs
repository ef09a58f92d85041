using System.Windows.Forms;

namespace AliasEditor
{
    /// <summary>
    /// The monitor windows' toolbar.
    /// </summary>
    internal class NoActivateToolStrip : ToolStrip
    {
    }
}
