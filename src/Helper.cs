/*
 * Turns string-table entries into the integer chunk codes that the wave reader compares against,
 * and declares the exception type that its file reader catches.
 */
using System;

namespace AliasEditor
{
    class ChunkIds
    {
        /// <summary>
        /// Each code is built by FourCCToInt, so an entry that is not exactly four characters
        /// yields 0. The first character lands in the lowest byte, which matches the little-endian
        /// integers read from the file.
        /// </summary>
        public static readonly int FormatChunkId = WaveInfoReader.FourCCToInt(StringTable.ReadString(70840));
        public static readonly int DataChunkId = WaveInfoReader.FourCCToInt(StringTable.ReadString(70849));
        public static readonly int InfoListTypeId = WaveInfoReader.FourCCToInt(StringTable.ReadString(44438));
        public static readonly int CommentsChunkId = WaveInfoReader.FourCCToInt(StringTable.ReadString(70858));
        public static readonly int CreationDateChunkId = WaveInfoReader.FourCCToInt(StringTable.ReadString(70867));
        public static readonly int GenreChunkId = WaveInfoReader.FourCCToInt(StringTable.ReadString(70876));
        public static readonly int NameChunkId = WaveInfoReader.FourCCToInt(StringTable.ReadString(70885));
        public static readonly int EngineerChunkId = WaveInfoReader.FourCCToInt(StringTable.ReadString(70894));
        public static readonly int SoftwareChunkId = WaveInfoReader.FourCCToInt(StringTable.ReadString(70903));

    }
    /// <summary>
    /// TryReadFile catches this type and returns false.
    /// </summary>
    public class WaveFormatException : System.ApplicationException
    {
        public WaveFormatException() : base() { }
        public WaveFormatException(string message) : base(message) { }
        public WaveFormatException(string message, System.Exception e) : base(message, e) { }
    }
}
