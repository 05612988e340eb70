using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents a package containing metadata for Matroska, an open standard free container format, a flexible 
    /// open standard multimedia container format. This kind of data also known as EBML__Matroska_MKV_Track.
    /// </summary>
    public partial class MatroskaTrack : MatroskaBasePackage
    {
        /// <summary>
        /// Gets metadata properties located in this package.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Properties
        {
            get
            {
                // TrackType is the only entry here. MatroskaVideoTrack yields it ahead of its own
                // entries, so changing it changes video tracks too.
                yield return new PropertyDescriptor("TrackType", MetadataPropertyType.Long, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(MatroskaTrackType), EnumValueInterpreter4.EnumParseMode.ExactMatch));
            }
        }
    }
}
