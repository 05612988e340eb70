using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Font
{
    /// <summary>
    /// Represents OpenType name table base record metadata.
    /// </summary>
    public abstract class OpenTypeBaseNameRecord : CustomPackage
    {
        /// <summary>
        /// Gets descriptors collection for all the properties available for editing in this font metadata package.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Properties
        {
            get
            {
                // Both codes are read-only integers. Each is paired with an interpreter for its
                // enum type, so the raw code can be shown as a named value.
                yield return new PropertyDescriptor("NameID", MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(OpenTypeName)));
                yield return new PropertyDescriptor("PlatformID", MetadataPropertyType.Integer, PropertyAccessLevels.Read, new EnumValueInterpreter4(typeof(OpenTypePlatform)));
            }
        }
    }
}
