/*
 * Extends the Matroska track property list with video-specific entries. The Properties iterator
 * first replays every descriptor from MatroskaTrack and then appends four enum-backed fields and
 * four double-valued dimensions, so consumers see TrackType first, followed by the video entries
 * in the order below.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents a package containing metadata for Matroska, an open standard free container format, a flexible 
    /// open standard multimedia container format. This kind of data also known as EBML__Matroska_MKV_Track_Video.
    /// </summary>
    public partial class MatroskaVideoTrack : MatroskaTrack
    {
        /// <summary>
        /// Gets metadata properties located in this package.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Properties
        {
            // Being an iterator, this getter does no work until enumerated and creates fresh
            // descriptors each time.
            get
            {
                // Yielding the base descriptors first keeps the inherited TrackType entry visible
                // on video tracks; without this loop it would be dropped.
                foreach (var entry in base.Properties)
                {
                    yield return entry;
                }
                // All four enum fields use ExactMatch parse mode, as the base TrackType entry
                // does, each paired with its own enum type.
                yield return new PropertyDescriptor("FlagInterlaced", MetadataPropertyType.Long, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(MatroskaVideoFlagInterlaced), EnumValueInterpreter4.EnumParseMode.ExactMatch));
                yield return new PropertyDescriptor("FieldOrder", MetadataPropertyType.Long, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(MatroskaVideoFieldOrder), EnumValueInterpreter4.EnumParseMode.ExactMatch));
                yield return new PropertyDescriptor("StereoMode", MetadataPropertyType.Long, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(MatroskaVideoStereoMode), EnumValueInterpreter4.EnumParseMode.ExactMatch));
                yield return new PropertyDescriptor("DisplayUnit", MetadataPropertyType.Long, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(MatroskaVideoDisplayUnit), EnumValueInterpreter4.EnumParseMode.ExactMatch));
                // Dimensions are declared as Double rather than Long and carry the Measure tag.
                yield return new PropertyDescriptor("PixelWidth", MetadataPropertyType.Double, PropertyAccessLevels.Read, Tags.PropertyType.Measure);
                yield return new PropertyDescriptor("PixelHeight", MetadataPropertyType.Double, PropertyAccessLevels.Read, Tags.PropertyType.Measure);
                // DisplayHeight is yielded before DisplayWidth, the reverse of the pixel pair, so
                // code that reads by position must not assume width comes first.
                yield return new PropertyDescriptor("DisplayHeight", MetadataPropertyType.Double, PropertyAccessLevels.Read, Tags.PropertyType.Measure);
                yield return new PropertyDescriptor("DisplayWidth", MetadataPropertyType.Double, PropertyAccessLevels.Read, Tags.PropertyType.Measure);
            }
        }
    }
}
