using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents the metadata property of an ASF stream.
    /// </summary>
    public abstract class AsfBaseStreamProperty : CustomPackage
    {
        /// <inheritdoc />
        protected override IEnumerable<PropertyDescriptor> PropertyDescriptors
        {
            // Both values are read-only integers shown through an enum interpreter. Every derived
            // stream class inherits these two descriptors unless it overrides this getter.
            get
            {
                // Stream type.
                yield return new PropertyDescriptor("StreamType", MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(AsfStreamType)));

                // Extended stream properties flags.
                yield return new PropertyDescriptor("SetExtendedStreamPropertiesFlags", MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(AsfExtendedStreamPropertyFlags)));
            }
        }
    }
}
