global using KeyKind = AliasEditor.DistanceUnit;
global using ActivationState = AliasEditor.LicenseState;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;
using System.Windows.Forms.ComponentModel;
using System;
using System.Security;
using System.Diagnostics;
using System.Drawing.Design;

namespace AliasEditor
{
    /// <summary>
    /// Values are explicit, so they stay fixed if members are reordered.
    /// </summary>
    public enum Mode
    {
        Off = 0,
        Enabled = 1,
        Automatic = 2,
        Error = 3,
        Warning = 4,
        Default = 5
    }

    public enum Switch
    {
        Disabled = 0,
        Enabled = 1,
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public enum Priority
    {
        None,
        LowPriority,
        MediumPriority,
        HighPriority,
    }

    public enum Direction
    {
        Forward,
        Backward,
        Both,
    }

    public enum Severity
    {
        None,
        Info,
        Warning,
        Error,
        Critical,
        Fatal,
    }

    /// <summary>
    /// Bit flags; values combine with bitwise OR. Combined members are unions of single bits, e.g.
    /// FrontStereo = FrontLeft | FrontRight (1 + 2 = 3).
    /// </summary>
    [Flags]
    enum SpeakerMask : uint
    {
        NoChannels = 0,
        FrontLeft = 1,
        FrontRight = 2,
        FrontCenter = 4,
        FrontStereo = 3,
        LowFrequency = 8,
        BackLeft = 16,
        BackRight = 32,
        FrontLeftOfCenter = 64,
        FrontRightOfCenter = 128,
        BackCenter = 256,
        SideLeft = 512,
        SideRight = 1024,
        TopCenter = 2048,
        TopFrontLeft = 4096,
        TopFrontCenter = 8192,
        TopFrontRight = 16384,
        TopBackLeft = 32768,
        TopBackCenter = 65536,
        TopBackRight = 131072,
        Reserved1 = 262144,
        Reserved2 = 524288,
        Reserved3 = 1048576,
        Reserved4 = 2097152,
        Reserved5 = 4194304,
        Reserved6 = 8388608,
        Reserved7 = 16777216,
        Reserved8 = 33554432,
        Reserved9 = 67108864,
        Reserved10 = 134217728,
        Reserved11 = 268435456,
        Reserved12 = 536870912,
        Reserved13 = 1073741824,
        /// <summary>
        /// The top bit, 2^31; the uint base type is needed to hold it.
        /// </summary>
        Reserved14 = 2147483648,
        /// <summary>
        /// The presets are fixed combinations of the single-bit members above, e.g. Preset1 = 36352
        /// = 256 + 2048 + 32768 + 1024 + 512 + 1024... expressed as set bits; use HasFlag to test
        /// them, not equality with one speaker.
        /// </summary>
        Preset1 = 36352,
        Preset2 = 298496,
        Preset3 = 302182720,
        Preset4 = 641728512,
        Preset5 = 33685760
    }
    /// <summary>
    /// The radio type a licence key grants (also called KeyKind). Default is what a key without a
    /// kind gives; Extended is file-only mode, in which the call-log parser takes every layout;
    /// Primary and Secondary are the kinds the settings dialog trims its tabs for.
    /// </summary>
    public enum DistanceUnit
    {
        Kilometers = 0,
        Default = 0,
        Full = 1,
        Limited = 2,
        FileOnly = 3,
        Extended = FileOnly,
        KeyOnly = Full,
        Primary = Full,
        Secondary = Limited
    }

    /// <summary>
    /// The radio model (0 to 4), which is also the layout of a call log: a log's name marker is
    /// the model's name, so each layout shares its model's value.
    /// </summary>
    public enum FileKind
    {
        Basic = 0,
        Standard = 1,
        Advanced = 2,
        Premium = 3,
        Extended = 4,
        Unknown = Basic,
        GpsLog = Basic,
        Full = Standard,
        Strict = Advanced,
        Minimal = Premium
    }

    /// <summary>
    /// The licence state (also called ActivationState).
    /// </summary>
    public enum LicenseState
    {
        Unknown = 0,
        Trial = 1,
        Licensed = 2,
        Activated = Licensed,
        Expired = 3,
        None = 4
    }

    public enum MessageCategory
    {
        Information,
        General,
        Warning
    }

    public enum RssiRating
    {
        Unknown,
        Poor,
        Fair,
        Good,
        Excellent
    }

    /// <summary>
    /// Call-log field indexes; the parser's token maps are indexed in this order.
    /// </summary>
    public enum CallInfoField
    {
        TrunkSite,
        Latitude,
        Longitude,
        Altitude,
        CallType
    }

    public enum CallPartField
    {
        CallType,
        CallTo,
        CallFrom
    }

    public enum CallDetailField
    {
        TxPower,
        RxRssi,
        RxLatitude,
        RxLongitude,
        RxAltitude,
        Volume,
        ZoneChannel,
        SquelchSetting,
        SquelchTight,
        ScanSetting,
        AlertSetting,
        CallMarkSetting
    }

    public enum CallRoutingField
    {
        From,
        To,
        RxRepeater,
        DSquelchCode
    }
}
