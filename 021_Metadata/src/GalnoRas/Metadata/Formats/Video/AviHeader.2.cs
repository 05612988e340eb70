using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents a package containing metadata for Audio Video Interleave (AVI), Microsoft Windows provided 
    /// video data container for the RIFF bitmap format, which define the parameters of file data streaming.
    /// This kind of data also known as AVI_MAIN_HEADER, MainAVIHeader_DWORD_dwFlags_AVI_t, AviMainHeader_t.
    /// This class cannot be inherited.
    /// </summary>
    public sealed class AviHeader : CustomPackage
    {
        /// <summary>
        /// Gets metadata properties located in this package.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Properties
        {
            // This is an iterator of read-only descriptors, and consumers see them in yield order.
            get
            {
                // Flags is read as an integer and shown through the AviHeaderFlags enum.
                yield return new PropertyDescriptor("Flags", MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(AviHeaderFlags)));
                // Frame size here is integer-typed, unlike the Double pixel sizes in
                // MatroskaVideoTrack.
                yield return new PropertyDescriptor("Width", MetadataPropertyType.Integer, PropertyAccessLevels.Read, Tags.PropertyType.Measure);
                yield return new PropertyDescriptor("Height", MetadataPropertyType.Integer, PropertyAccessLevels.Read, Tags.PropertyType.Measure);
            }
        }
    }
}
