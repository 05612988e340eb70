/*
 * Lists the six fields of the XMP resource event structure as lazily yielded descriptors: five
 * single XmpText values followed by one XmpDate, all with full access and no tags. Callers receive
 * them in this order on every enumeration, and no base-class descriptors follow.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// The field values use the same syntax as the XMP change request message format. See XMP: Extensible Metadata Platform.
    /// </summary>
    public sealed class XmpResourceEvent : XmpComplexType
    {
        /// <inheritdoc />
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Every descriptor here is a plain value, so this structure declares no arrays.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155189), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155176), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155220), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155259), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155234), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            // The last field is the only one typed XmpDate rather than XmpText, so its value is
            // handled as a date.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155276), typeof(XmpDate), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
        }
    }
}
