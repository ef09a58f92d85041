/*
 * Holds shared color constants and the two description format strings used to build KML
 * placemarks.
 */
namespace AliasEditor
{
    internal class KmlTemplates
    {
        public const uint YellowColor = 3758161919u;
        public const uint RedColor = 2147483903u;
        public const uint BlueColor = 2164195328u;
        public const uint GreenColor = 2147548928u;
        public const uint MagentaColor = 2164195583u;
        public KmlTemplates()
        {
        }

        /// <summary>
        /// Both templates are read once, during type initialization. The table template expects {0}
        /// and {1}; the HTML template expects only {0}.
        /// </summary>
        public static readonly string DescriptionTableTemplate = StringTable.ReadString(61988);
        public static readonly string DescriptionHtmlTemplate = StringTable.ReadString(62057);

        // End of class 'KmlTemplates'.
    }
}
