namespace GalnoRas.Metadata.Standards.Xmp
{
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// Represents XMP packet wrapper.
    /// </summary>
    /// <seealso cref="GalnoRas.Metadata.Common.MetadataPackage" />
    /// <seealso cref="GalnoRas.Metadata.Standards.Xmp.IXmpType" />
    public partial class XmpPacketWrapper : MetadataPackage, IXmpType
    {
        /// <summary>
        /// Gets the descriptors of child properties.
        /// </summary>
        /// <returns>The descriptors of child properties.</returns>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            yield return new PropertyDescriptor(
                StringTable.GetTagName(-510149071),
                MetadataPropertyType.Metadata,
                PropertyAccessLevels.Remove,
                new PropertyTag[] { Tags.Legal.Copyright });
        }
    }
}
