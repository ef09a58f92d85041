/*
 * Reads a RIFF wave file's header, walks its top-level chunks, and records the format fields, the
 * data length and the text fields of an INFO list into properties. TryReadFile drives the walk: it
 * hands LIST chunks to readInfoChunk and the format chunk to readFormatChunk, and notes the data
 * chunk's size. Flags and text fields stay on the instance between calls, so a second TryReadFile
 * on the same object keeps whatever the first set and the second does not overwrite.
 * FourCCToString and FourCCToInt convert between four-character codes and their little-endian
 * integer form.
 */
using System;
using System.IO;
using System.Text;

namespace AliasEditor
{
    public class WaveInfoReader
    {
        public const int FlagValue2 = 2;
        public const int FlagValue4 = 4;
        public const int FlagValue8 = 8;

        //
        // Set default values for INFO data of the RIFF/WAV file
        //
        public WaveInfoReader()
        {
            // Text fields start empty rather than null, so callers can read them even when the
            // file has no INFO list.
            IsInfoValid = false;
            IsFileValid = false;
            IsFormatValid = false;
            infoComments = String.Empty;
            infoEngrg = String.Empty;
            infoCreationDate = String.Empty;
            infoSoftware = String.Empty;
            infoGenre = String.Empty;
            infoName = String.Empty;
        }

        /// <summary>
        /// Callback shapes taking a chunk's type code and length; the padded form also takes the
        /// length rounded up to even.
        /// </summary>
        public delegate void ChunkCallback(WaveInfoReader rp, int FourCCType, int length);
        public delegate void PaddedChunkCallback(WaveInfoReader rp, int FourCCType, int unpaddedLength, int paddedLength);

        /// <summary>
        /// Compared as a string against the file's first four bytes.
        /// </summary>
        public static readonly string RiffTypeId = StringTable.ReadString(70912);
        public static readonly string InfoListId = StringTable.ReadString(70921);
        /// <summary>
        /// Compared as an integer against the third header integer, unlike RiffTypeId, which is
        /// compared as a string.
        /// </summary>
        public static readonly int WaveTypeId = FourCCToInt(StringTable.ReadString(70930));

        /// <summary>
        /// Set only by readFormatChunk and not exposed by any property.
        /// </summary>
        private short channels;
        private int samplesPerSecond;
        private bool isFileValid;
        private bool isInfoValid;
        private bool isDataLengthValid;
        private bool isFormatValid;

        private string comments;
        private string engineer;
        private string creationDate;
        private string software;
        private string genre;
        private string name;

        private int length;
        private int avgBytesPerSecond;
        private short format;

        public bool IsFileValid
        {
            get { return isFileValid; }
            private set { isFileValid = value; }
        }
        public bool IsInfoValid
        {
            get { return isInfoValid; }
            private set { isInfoValid = value; }
        }
        public bool IsDataLengthValid
        {
            get { return isDataLengthValid; }
            private set { isDataLengthValid = value; }
        }
        public bool IsFormatValid
        {
            get { return isFormatValid; }
            private set { isFormatValid = value; }
        }
        public string infoComments
        {
            get { return comments; }
            private set { comments = value; }
        }
        public string infoEngrg
        {
            get { return engineer; }
            private set { engineer = value; }
        }
        public string infoCreationDate
        {
            get { return creationDate; }
            private set { creationDate = value; }
        }
        public string infoSoftware
        {
            get { return software; }
            private set { software = value; }
        }
        public string infoGenre
        {
            get { return genre; }
            private set { genre = value; }
        }
        public string infoName
        {
            get { return name; }
            private set { name = value; }
        }

        /// <summary>
        /// The unpadded size from the data chunk header; meaningful only when IsDataLengthValid is
        /// true.
        /// </summary>
        public int dataLength
        {
            get { return length; }
            private set { length = value; }
        }
        public int dataAvgBytesPerSecond
        {
            get { return avgBytesPerSecond; }
            private set { avgBytesPerSecond = value; }
        }
        public Int16 dataFormat
        {
            get { return format; }
            private set { format = value; }
        }

        /// <summary>
        /// Returns true when the file has a RIFF WAVE header, false when it has none, cannot be
        /// opened or parsing throws. The Is*Valid flags tell which parts were found.
        /// </summary>
        public bool TryReadFile(string fileName)
        {
            bool result = false;
            try
            {
                // A missing or unreadable file throws here, and the catch below turns that into
                // false.
                using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read))
                {
                    // BinaryReader reads integers little-endian, the same byte order FourCCToInt
                    // produces, so chunk codes compare directly as integers.
                    BinaryReader reader = new BinaryReader(stream);

                    //
                    // Offset 0. Read in the RIFF header (FOURCC, file length, FOURCC)
                    // 
                    int riffId = reader.ReadInt32();
                    // This header size counts from the wave id onward, which is why 4 is
                    // subtracted once that id is confirmed.
                    int remaining = reader.ReadInt32();
                    int waveId = reader.ReadInt32();

                    string riffName = FourCCToString(riffId);
                    if (string.Compare(riffName, RiffTypeId) == 0)
                    {
                        if (waveId == WaveTypeId)
                        {
                            IsFileValid = true;
                            result = true;
                            remaining = remaining - 4;

                            // Each chunk header takes 8 bytes, so fewer than 8 remaining bytes end
                            // the walk.
                            while (remaining >= 8)
                            {
                                int chunkId = reader.ReadInt32();       // Sub Chunk ID
                                int chunkSize = reader.ReadInt32();     // Chunk size

                                remaining = remaining - 8;

                                // A chunk that claims more bytes than remain is not read, and
                                // the walk stops there, so its data is never taken for headers.
                                if (remaining >= chunkSize)
                                {
                                    //
                                    // Process the chunk
                                    //
                                    string chunkName = FourCCToString(chunkId);
                                    // An odd size is padded by one, so a 5-byte chunk reads 6
                                    // bytes from the stream, while the chunk readers still get 5.
                                    int paddedSize = chunkSize;

                                    //
                                    // Round up length to even number of bytes for RIFF chunk alignment
                                    //
                                    if (((uint)chunkSize & 0x00000001) == 0x00000001)
                                    {
                                        paddedSize++;
                                    }

                                    // If the stream ends early, ReadBytes returns fewer bytes than
                                    // asked, and a chunk reader indexing past the array throws
                                    // into the general catch below.
                                    byte[] chunkData = reader.ReadBytes(paddedSize);

                                    if (string.Compare(chunkName, InfoListId) == 0)
                                    {
                                        // A LIST of another type leaves an INFO list found earlier valid.
                                        this.IsInfoValid = readInfoChunk(chunkData, chunkSize) || this.IsInfoValid;
                                    }
                                    else if (chunkId == ChunkIds.FormatChunkId)
                                    {
                                        // A later format chunk replaces the result of an earlier
                                        // one.
                                        this.IsFormatValid = readFormatChunk(chunkData, chunkSize);
                                    }
                                    else if (chunkId == ChunkIds.DataChunkId)
                                    {
                                        // The data bytes were read above only to move past them;
                                        // only the declared size is kept.
                                        dataLength = chunkSize;
                                        IsDataLengthValid = true;
                                    }

                                    // Subtracting the padded size keeps remaining in step with the
                                    // stream position.
                                    remaining = remaining - paddedSize;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                // True once the header matches, even if no format, data or INFO chunk followed.
                return result;
            }
            catch (WaveFormatException e)
            {
                // Flags set before the throw keep their values.
                return false;
            }
            catch (System.Exception e)
            {
                // Any other failure, such as a missing file or a truncated read, also yields
                // false.
                return false;
            }
        }

        /// <summary>
        /// readFormatChunk compares against Format, whose value is 1.
        /// </summary>
        private enum ChunkKind
        {
            Format = 1,
            Data = 3,
            Info = 6,
            Comment = 7
        };

        /// <summary>
        /// Reads the format code, channel count, sample rate and average byte rate from the first
        /// 12 bytes, in that order, in the machine's byte order via BitConverter.
        /// </summary>
        private bool readFormatChunk(byte[] data, int size)
        {
            bool result = false;

            int offset = 0x00000000;

            // Zeroing first means a short chunk leaves zeros rather than values from an earlier
            // call.
            dataFormat = 0;
            channels = 0;
            samplesPerSecond = 0;
            dataAvgBytesPerSecond = 0;

            // At least 14 bytes are required even though the fields read take 12, so a 12- or
            // 13-byte chunk leaves every field at zero and returns false.
            if (size >= 14)
            {
                dataFormat = BitConverter.ToInt16(data, offset);
                offset += 2;
                size -= 2;

                channels = BitConverter.ToInt16(data, offset);
                offset += 2;
                size -= 2;

                samplesPerSecond = BitConverter.ToInt32(data, offset);
                offset += 4;
                size -= 4;

                dataAvgBytesPerSecond = BitConverter.ToInt32(data, offset);
                offset += 4;
                size -= 4;

                // Both must equal 1: format code 1 with one channel gives true, while format code
                // 1 with two channels gives false.
                if ((dataFormat == (int)ChunkKind.Format) && (channels == (int)ChunkKind.Format))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true when the list type matches InfoListTypeId, whether or not any known field
        /// follows.
        /// </summary>
        private bool readInfoChunk(byte[] data, int size)
        {
            bool result = false;

            int offset = 0x00000000;

            //
            // Make sure the incoming list length is at least 4 bytes. This check is required to ensure that it is
            //  safe to read the FOURCC.
            //
            if (size >= 4)
            {
                int listTypeId = BitConverter.ToInt32(data, offset);
                offset += 4;
                size -= 4;

                if (listTypeId == ChunkIds.InfoListTypeId)
                {
                    // The flag is set here directly as well as through TryReadFile's assignment of
                    // the return value.
                    IsInfoValid = true;
                    result = true;
                    //
                    // Now read each chunk
                    //
                    while (size > 8)
                    {
                        //
                        // Get the chunk ID
                        //
                        int fieldId = BitConverter.ToInt32(data, offset);
                        offset += 4;

                        //
                        // Get the size of the chunk
                        //
                        int fieldSize = BitConverter.ToInt32(data, offset);
                        offset += 4;

                        size -= 8;

                        // Only a field that fits in what remains is decoded and then skipped along
                        // with its padding.
                        if (size >= fieldSize)
                        {
                            //
                            // Handle the field
                            //
                            if (fieldId == ChunkIds.CreationDateChunkId)
                            {
                                // Exactly fieldSize bytes are decoded, and null characters become
                                // spaces, so the bytes "ab" plus a terminator read as "ab"
                                // followed by a space. A repeated field overwrites the earlier
                                // value.
                                infoCreationDate = System.Text.Encoding.UTF8.GetString(data, offset, fieldSize);
                                infoCreationDate = infoCreationDate.Replace('\0', ' ');
                            }
                            else if (fieldId == ChunkIds.CommentsChunkId)
                            {
                                infoComments = System.Text.Encoding.UTF8.GetString(data, offset, fieldSize);
                                infoComments = infoComments.Replace('\0', ' ');
                            }
                            else if (fieldId == ChunkIds.GenreChunkId)
                            {
                                infoGenre = System.Text.Encoding.UTF8.GetString(data, offset, fieldSize);
                                infoGenre = infoGenre.Replace('\0', ' ');
                            }
                            else if (fieldId == ChunkIds.NameChunkId)
                            {
                                infoName = System.Text.Encoding.UTF8.GetString(data, offset, fieldSize);
                                infoName = infoName.Replace('\0', ' ');
                            }
                            else if (fieldId == ChunkIds.EngineerChunkId)
                            {
                                infoEngrg = System.Text.Encoding.UTF8.GetString(data, offset, fieldSize);
                                infoEngrg = infoEngrg.Replace('\0', ' ');
                            }
                            else if (fieldId == ChunkIds.SoftwareChunkId)
                            {
                                infoSoftware = System.Text.Encoding.UTF8.GetString(data, offset, fieldSize);
                                infoSoftware = infoSoftware.Replace('\0', ' ');
                            }

                            //
                            // Round up length to even number of bytes for RIFF chunk alignment
                            //
                            int paddedSize = fieldSize;
                            // A 3-byte field advances the offset by 4, keeping the next field
                            // header on an even offset.
                            if (((uint)fieldSize & 0x00000001) == 0x00000001)
                            {
                                paddedSize++;
                            }

                            offset += paddedSize;
                            size -= paddedSize;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Takes the lowest byte as the first character, so 0x64636261 gives "abcd"; each character
        /// is one byte, 0 to 255.
        /// </summary>
        public static string FourCCToString(int value)
        {
            return new string(new char[] { (char)((uint)value & 0x000000ff), (char)((uint)value >> 8 & 0x000000ff), (char)((uint)value >> 16 & 0x000000ff), (char)((uint)value >> 24 & 0x000000ff) });
        }
        /// <summary>
        /// Does the reverse of FourCCToString for four-character strings, so "abcd" gives
        /// 0x64636261; any other length gives 0.
        /// </summary>
        public static int FourCCToInt(string value)
        {
            int result = 0;
            if (value.Length == 4)
            {
                result = (value[3] << 24) | (value[2] << 16) | (value[1] << 8) | value[0];
            }
            return result;
        }
    }
}
