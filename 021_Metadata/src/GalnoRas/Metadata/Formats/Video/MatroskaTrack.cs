using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents a &quot;TrackEntry&quot; element from a Matroska container
    /// </summary>
    public partial class MatroskaTrack : MatroskaBasePackage
    {
        /// <summary>
        /// Descriptors come from a fresh enumerator, not from the values stored on this track. The
        /// getters below supply defaults when a tag is absent. TrackNumber, TrackUid and TrackType
        /// fall back to 0, and FlagEnabled falls back to true because the default 1 is greater than
        /// 0. DefaultDuration and Name stay null, and Language falls back to a second string-table
        /// entry. The stored values are longs and are narrowed by the casts. A stored -1 reads back
        /// from TrackNumber as 18446744073709551615. TrackType keeps only the low byte, so a stored
        /// 257 reads back as 1. FlagEnabled is false for 0 and for any negative value.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> ToPropertyDescriptors() => new MatroskaTrackPropertyEnumerator(-2);

        /// <summary>
        /// Gets the track number
        /// </summary>
        /// <remarks>
        /// The track number is the index. It's used in the Tracks' elements and Block Header.
        /// First track must have number 1.
        /// This property is mandatory.
        /// </remarks>
        public ulong TrackNumber => (ulong)GetValue(StringTable.GetTagName(-510283087)).ToStruct<long>(0L);

        /// <summary>
        /// Gets the track unique identifier
        /// </summary>
        /// <remarks>
        /// A unique UID to identify the Track. This should be kept the same when making a direct stream copy of the Track to another file.
        /// This property is mandatory.
        /// </remarks>
        public ulong TrackUid => (ulong)GetValue(StringTable.GetTagName(-510350270)).ToStruct<long>(0L);

        /// <summary>
        /// Gets the type of the track
        /// </summary>
        public MatroskaTrackType TrackType => (MatroskaTrackType)(byte)GetValue(StringTable.GetTagName(-510350253)).ToStruct<long>(0L);

        /// <summary>
        /// Gets whether this track is usable
        /// </summary>
        /// <remarks>
        /// Set if the track (audio, video or subs) is eligible for automatic selection by the player.
        /// This property is optional and the default value is true.
        /// </remarks>
        public bool FlagEnabled => GetValue(StringTable.GetTagName(-510350301)).ToStruct<long>(1L) > 0;

        /// <summary>
        /// Gets the default duration in nanoseconds
        /// </summary>
        /// <remarks>
        /// Number of nanoseconds (not scaled via TimecodeScale) per frame 'fake' BlockDuration / DefaultDuration = [number of frames in the block].
        /// SHOULD be inferior or equal to 10ms (10000000).
        /// </remarks>
        public ulong? DefaultDuration => (ulong?)GetValue(StringTable.GetTagName(-510356537)).ToStruct<long>();

        /// <summary>
        /// Gets a human-readable track name
        /// </summary>
        /// <remarks>
        /// A human-readable track name.
        /// </remarks>
        public string Name => GetValue(StringTable.GetTagName(-510265123)).ToClass<string>();

        /// <summary>
        /// Gets the track language
        /// </summary>
        /// <remarks>
        /// Specifies the language of the track in the Matroska languages form.
        /// This property is mandatory and has a default value.
        /// </remarks>
        public string Language => GetValue(StringTable.GetTagName(-510287663)).ToClass<string>() ?? StringTable.GetTagName(-510356670);

        /// <summary>
        /// Gets the track language IETF
        /// </summary>
        /// <remarks>
        /// Specifies the language of the track according to BCP 47 and using the IANA Language Subtag Registry.
        /// If this property is used, then any value of the Language property must be ignored.
        /// </remarks>
        public string LanguageIetf => GetValue(StringTable.GetTagName(-510356664)).ToClass<string>();

        /// <summary>
        /// Gets the track codec reference
        /// </summary>
        /// <remarks>
        /// An ID corresponding to the codec, see the codec page for more info.
        /// This property is mandatory.
        /// </remarks>
        public string CodecID => GetValue(StringTable.GetTagName(-510356643)).ToClass<string>();

        /// <summary>
        /// Gets the codec name
        /// </summary>
        /// <remarks>
        /// A human-readable string specifying the codec.
        /// </remarks>
        public string CodecName => GetValue(StringTable.GetTagName(-510356676)).ToClass<string>();
    }
}
