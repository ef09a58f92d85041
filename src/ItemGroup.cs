using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AliasEditor
{
    /// <summary>
    /// A status-bar message and the colour it is shown in.
    /// </summary>
    public class ColoredItem
    {
        public string Text;

        public Color Color;
    }

    /// <summary>
    /// The queue of status-bar messages; Countdown counts the clock ticks left for the one shown.
    /// </summary>
    public class ItemGroup
    {
        public List<ColoredItem> Items = new List<ColoredItem>();

        public int Countdown;
    }

    public static class ScreenUtils
    {
        /// <summary>
        /// True when the form's title bar lies at least partly on one of the screens.
        /// </summary>
        public static bool IsFormOnScreen(Form form)
        {
            Rectangle titleBar = new Rectangle(form.Left, form.Top, form.Width, SystemInformation.CaptionHeight);
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.IntersectsWith(titleBar))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
