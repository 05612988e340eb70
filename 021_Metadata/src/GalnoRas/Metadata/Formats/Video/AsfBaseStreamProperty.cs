using System;
using System.Collections.Generic;

using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents a base ASF stream property.
    /// </summary>
    public abstract partial class AsfBaseStreamProperty : CustomPackage
    {
        /// <summary>
        /// Gets the stream type indicates the kind of stream.
        /// </summary>
        public AsfStreamType StreamType => (AsfStreamType) (ushort) GetValue(StringTable.GetTagName(-510350427)).ToStruct<int>(0);
        /// <summary>
        /// Stored as the int form of the ushort code so that ToStruct&lt;int&gt; can read it. The
        /// getter narrows back to ushort before converting to AsfStreamType.
        /// </summary>
        internal void SetStreamType(AsfStreamType value) => SetValue(StringTable.GetTagName(-510350427), (object) (int) (ushort) value);

        /// <summary>
        /// Gets the identification number for the stream.
        /// </summary>
        public byte StreamNumber => (byte) (GetValue(StringTable.GetTagName(-510350454)).ToStruct<int>(0) & 0x7f);
        /// <summary>
        /// The getter keeps only the low 7 bits of what is stored here, so 0x85 (133) reads back as
        /// 5.
        /// </summary>
        internal void SetStreamNumber(byte value) => SetValue(StringTable.GetTagName(-510350454), (object) value);

        /// <summary>
        /// Gets the start time for the stream
        /// </summary>
        public ulong? StartTime
        {
            get
            {
                // A null result means no start time is stored, and the property then returns null
                // instead of 0.
                var time = GetValue(StringTable.GetTagName(-510350433)).ToStruct<long>();
                // Unchecked cast: a stored -1 reads back as 18446744073709551615.
                return time != null ? (ulong) time : default(ulong?);
            }
        }
        internal void SetStartTime(ulong? value)
        {
            // Null stores null. A ulong above long.MaxValue is stored negative, and the getter's
            // cast restores it.
            SetValue(StringTable.GetTagName(-510350433), (object) (value.HasValue ? (long) value : default(long?)));
        }

        /// <summary>
        /// Gets the end time for the stream.
        /// </summary>
        public ulong? EndTime
        {
            get
            {
                // Follows the same null and sign rules as StartTime.
                var time = GetValue(StringTable.GetTagName(-510350481)).ToStruct<long>();
                return time != null ? (ulong) time : default(ulong?);
            }
        }
        internal void SetEndTime(ulong? value)
        {
            SetValue(StringTable.GetTagName(-510350481), (object) (value.HasValue ? (long) value : default(long?)));
        }

        /// <summary>
        /// Gets the bit rate of the stream.
        /// </summary>
        public uint? Bitrate
        {
            get
            {
                // A null result means no bitrate is stored. A stored -1 reads back as 4294967295.
                var br = GetValue(StringTable.GetTagName(-510298744)).ToStruct<int>();
                return br != null ? (uint) br : default(uint?);
            }
        }
        internal void SetBitrate(uint? value)
        {
            // uint values above 2147483647 are stored as negative ints and restored by the
            // getter's cast.
            SetValue(StringTable.GetTagName(-510298744), (object) (value.HasValue ? (int) value : default(int?)));
        }

        /// <summary>
        /// Gets the alternate maximum bit rate for the stream in bits per second.
        /// </summary>
        public uint? AlternateBitrate
        {
            get
            {
                var br = GetValue(StringTable.GetTagName(-510350471)).ToStruct<int>();
                return br != null ? (uint) br : default(uint?);
            }
        }
        internal void SetAlternateBitrate(uint? value)
        {
            SetValue(StringTable.GetTagName(-510350471), (object) (value.HasValue ? (int) value : default(int?)));
        }
        
        /// <summary>
        /// Gets the stream flag indicating whether the stream is marked as reliable (for audio), is marked as seekable (for video), uses a slow presentation rate, or is explicitly indicated as a video or audio stream.
        /// </summary>
        public AsfExtendedStreamPropertyFlags? Flags
        {
            get
            {
                // The int is cast through uint, so all 32 flag bits survive, including the top
                // bit.
                var flags = GetValue(StringTable.GetTagName(-510350412)).ToStruct<int>();
                return flags != null ? (AsfExtendedStreamPropertyFlags?)(uint) flags : default;
            }
        }
        internal void SetFlags(AsfExtendedStreamPropertyFlags? value)
        {
            // Null stores null. Otherwise the flags pass through uint to int, the inverse of the
            // getter.
            SetValue(StringTable.GetTagName(-510350412), (object) (value.HasValue ? (int) (uint) value : default(int?)));
        }

        /// <summary>
        /// Gets the ISO 639 3 character code representing the stream language.
        /// </summary>
        public string Language
        {
            get => GetValue(StringTable.GetTagName(-510287663)).ToString();
        }
        internal void SetLanguage(string value) => SetValue(StringTable.GetTagName(-510287663), (object) value);

        /// <summary>
        /// Gets the average time per frame of the stream.
        /// </summary>
        public ulong? AverageTimePerFrame
        {
            get
            {
                // Follows the same null and sign rules as StartTime.
                var avTime = GetValue(StringTable.GetTagName(-510350510)).ToStruct<long>();
                return avTime != null ? (ulong) avTime : default(ulong?);
            }
        }
        internal void SetAverageTimePerFrame(ulong? value)
        {
            SetValue(StringTable.GetTagName(-510350510), (object) (value.HasValue ? (long) value : default(long?)));
        }

        /// <summary>
        /// Gets the average bitrate of the stream.
        /// </summary>
        public uint? AverageBitrate
        {
            get
            {
                var br = GetValue(StringTable.GetTagName(-510350552)).ToStruct<int>();
                return br != null ? (uint) br : default(uint?);
            }
        }
        /// <summary>
        /// Follows the same int storage and null rules as Bitrate.
        /// </summary>
        internal void SetAverageBitrate(uint? value)
        {
            SetValue(StringTable.GetTagName(-510350552), (object) (value.HasValue ? (int) value : default(int?)));
        }

        internal override IEnumerable<PropertyDescriptor> __n9e4696763c2bebe0ffe8493c()
        {
            return new AsfBaseStreamPropertyEnumerator(-2);
        }
    }
}
