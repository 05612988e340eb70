namespace GalnoRas.Metadata.Standards.Xmp
{
    using System.Collections.Generic;
    using Tagging;
    using Common;

    /// <summary>
    /// XMP wrapper type.
    /// </summary>
    public partial class XmpPacketWrapper : MetadataPackage, IXmpType
    {
        /// <summary>
        /// Gets property descriptors defined by type.
        /// </summary>
        /// <returns>Collection of property descriptors.</returns>
        protected override IEnumerable<PropertyDescriptor> GetTypedProperties()
        {
            yield return new PropertyDescriptor("xmpmeta", MetadataPropertyType.Metadata, PropertyAccessLevels.Remove, Tags.Legal.Copyright);
        }
    }
}
