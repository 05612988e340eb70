using System;
using System.Linq;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents additional MKV Segment metadata.
    /// </summary>
    public class MatroskaSegment : MatroskaBasePackage
    {
        /// <summary>
        /// Gets the uniq ID to identify the Segment.
        /// </summary>
        public byte[] SegmentUid => GetValue(StringTable.GetTagName(-510349736)).ToArray<byte>();

        /// <summary>
        /// Gets the segment file name.
        /// </summary>
        public string SegmentFilename => GetValue(StringTable.GetTagName(-510349777)).ToClass<string>();

        /// <summary>
        /// Gets the timecode scale.
        /// </summary>
        public ulong TimecodeScale => (ulong)GetValue(StringTable.GetTagName(-510350010)).ToStruct(1000000L);

        /// <summary>
        /// Gets the duration.
        /// </summary>
        public double? Duration => GetValue(StringTable.GetTagName(-510305351)).ToStruct<double>();

        /// <summary>
        /// Gets the date utc.
        /// </summary>
        public DateTime? DateUtc => GetValue(StringTable.GetTagName(-510349991)).ToStruct<DateTime>();

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title => GetValue(StringTable.GetTagName(-510282983)).ToClass<string>();

        /// <summary>
        /// Gets the name of the muxing app.
        /// </summary>
        public string MuxingApp => GetValue(StringTable.GetTagName(-510350037)).ToClass<string>();

        /// <summary>
        /// Gets the name of the writing app.
        /// </summary>
        public string WritingApp => GetValue(StringTable.GetTagName(-510350021)).ToClass<string>();

        /// <summary>
        /// Gets the scaled duration.
        /// </summary>
        public TimeSpan? ScaledDuration
        {
            get
            {
                // Duration is read once into a local, so the check and the use see the same value.
                var durationValue = Duration;
                // Null Duration gives null. The ulong cast drops any fraction, e.g. 12,345.6
                // becomes 12,345. In Matroska, 12,345 units at the default scale of 1,000,000
                // nanoseconds are 12.345 seconds.
                return durationValue.HasValue ? (TimeSpan?) TimeConverter.ComputeDuration((ulong)durationValue.Value, TimecodeScale) : null;
            }
        }
    }
}
