/*
 * Describes the four fields of the XMP thumbnail structure by lazily yielding descriptors: a text
 * value, two integer values and another text value, all with full access and no tags, in that
 * fixed order.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// The "xmpGImg" structure defines a thumbnail image.
    /// </summary>
    public sealed class XmpThumbnail : XmpComplexType
    {
        /// <inheritdoc />
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155753), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            // This entry and the next are the only XmpInteger fields, and both are single values
            // rather than arrays.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510153750), typeof(XmpInteger), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510153730), typeof(XmpInteger), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510153775), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
        }
    }
}
