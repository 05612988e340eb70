using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents the metadata property of an ASF codec.
    /// </summary>
    public partial class AsfCodec : CustomPackage
    {
        /// <inheritdoc />
        protected override IEnumerable<PropertyDescriptor> PropertyDescriptors
        {
            // The one read-only integer is shown through AsfCodecType. Subclasses inherit this
            // descriptor unless they override the getter.
            get
            {
                // Type of codec from the CodecType enumeration according to the operations performed by the codec.
                yield return new PropertyDescriptor("CodecType", MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(AsfCodecType)));
            }
        }
    }
}
