/*
 * Holds the application's shared values: file names, folder fragments, unit-conversion factors,
 * radio model and series labels, network defaults, and data paths worked out once when the type
 * initializes. The const members are copied into each caller at compile time. The static readonly
 * paths and arrays are computed the first time the type is used, several of them by appending a
 * StringTable entry to the machine-wide application data folder.
 */
using System;

namespace AliasEditor
{
    public class AppConstants
	{
		public const int MaxRetries = 5;

		public const string LicenseFileName = "RDT.lic";

		public const string LicenseCopyFileName = "RDT_Copy.lic";

		public const string SettingsFileName = "RDTSettings.xml";

		public const string DalbezaUsbDeviceName = "DALBEZA RADIO USB Device";

		/// <summary>
		/// The folder fragments start with a backslash, so they can be joined directly onto a
		/// directory path that has no trailing separator.
		/// </summary>
		public const string GpsLogFolder = "\\GPS\\GPS Log";

		public const string CallRecordFolder = "\\Voice Rec\\Call Rec";

		public const string AnnounceSettingFolder = "\\Setting\\Announce";

		public const string OpeningScreenFolder = "\\Setting\\Opening Screen";

		public const string EventLogName = "EventLog";

		/// <summary>
		/// Multiply a distance in kilometers by this factor to get miles: 10 km gives 6.214 mi. The
		/// yard and nautical-mile factors below work the same way, so 10 km is about 10936 yd or
		/// 5.40 nmi.
		/// </summary>
		public const double KilometersToMiles = 0.6214;

		public const double KilometersToYards = 1093.6133;

		public const double KilometersToNauticalMiles = 0.53996;

		/// <summary>
		/// Multiply meters by this factor to get feet: 100 m gives 328.08 ft.
		/// </summary>
		public const double MetersToFeet = 3.2808;

		/// <summary>
		/// This is roughly the reciprocal of FeetPerMile: 5280 ft times this factor gives 0.99998
		/// mi, so results differ slightly from dividing by 5280.
		/// </summary>
		public const double FeetToMiles = 0.00018939;

		public const double FeetPerMile = 5280.0;

		public const string ModelF3400 = "IC-F3400";

		public const string ModelF7010 = "IC-F7010";

		public const string ModelR30 = "IC-R30";

		public const string ModelR8600 = "IC-R8600";

		public const string Model9700 = "IC-9700";

		public const string ModelId51 = "ID-51";

		public const string SeriesF3400F5400 = "F3400/F5400 Series";

		public const string SeriesF3400F5400RR = "F3400/F5400 RR Series";

		public const string SeriesF7000F7500 = "F7000/F7500 Series";

		public const string SeriesR30R8600 = "R30 / R8600";

		public const string SeriesLte = "LTE Series";

		public const string SeriesSat = "SAT Series";

		public const string SeriesLteSat = "LTE/SAT Series";

		public const string EmptySeries = "";

		/// <summary>
		/// The field is a ushort, whose largest value equals MaxPort, and 24100 lies within that
		/// range.
		/// </summary>
		public const ushort DefaultPort = 24100;

		public const int Timeout30 = 30;

		public const int Timeout10 = 10;

		public const int Timeout25 = 25;

		public const int MaxPort = 65535;

		public const int MinRetryCount = 1;

		public const string DefaultUserName = "admin";

		public const int BufferSize = 20;

		/// <summary>
		/// Resolved from the current machine's common application data folder when the type
		/// initializes, with a suffix read from StringTable.
		/// </summary>
		public static readonly string CommonDataPathA = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringTable.ReadString(46266);

		public static readonly string CommonDataPathB = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringTable.ReadString(46331);

		public static readonly string CommonDataPathC = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringTable.ReadString(46414);

		public static readonly string CommonDataPathD = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringTable.ReadString(46487);

		/// <summary>
		/// Static initializers run in declaration order, so CommonDataPathD is already set when E
		/// through H append their suffixes to it. If these fields were moved above D, each would
		/// hold only its suffix, because C# treats a null string operand as empty.
		/// </summary>
		public static readonly string CommonDataPathE = AppConstants.CommonDataPathD + StringTable.ReadString(46568);

		public static readonly string CommonDataPathF = AppConstants.CommonDataPathD + StringTable.ReadString(46593);

		public static readonly string CommonDataPathG = AppConstants.CommonDataPathD + StringTable.ReadString(46602);

		public static readonly string CommonDataPathH = AppConstants.CommonDataPathD + StringTable.ReadString(46611);

		public static readonly string CommonDataPathI = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringTable.ReadString(46622);

		public static readonly string CommonDataPathJ = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringTable.ReadString(46705);

		public static readonly string CommonDataPathK = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringTable.ReadString(46778);

		public static readonly string DataPathL = StringTable.ReadString(46859);

		public static readonly string DataPathM = StringTable.ReadString(46892);

		/// <summary>
		/// Every reader shares this one array instance, filled from StringTable when the type
		/// initializes.
		/// </summary>
		public static string[] FolderNames = new string[]
		{
			StringTable.ReadString(46915),
			StringTable.ReadString(46936),
			StringTable.ReadString(46959),
			StringTable.ReadString(19645),
			StringTable.ReadString(46988),
			StringTable.ReadString(47011),
			StringTable.ReadString(1159)
		};

		public static string[] FileTypeNames = new string[]
		{
			StringTable.ReadString(47020),
			StringTable.ReadString(47049),
			StringTable.ReadString(47058),
			StringTable.ReadString(47067)
		};

		public static string[] ExtensionNames = new string[]
		{
			StringTable.ReadString(1139),
			StringTable.ReadString(35120),
			StringTable.ReadString(35091),
			StringTable.ReadString(47080),
			StringTable.ReadString(47085)
		};
	}
}
