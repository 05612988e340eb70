/*
 * Declares the thirteen fields of the XMP resource reference structure as a lazily yielded
 * sequence of descriptors, each with full access and an empty tag list. The first is an ordered
 * array of XmpText, the fifth is an XmpDate value, and the rest are single XmpText values. The
 * body runs again on each enumeration, and no descriptors from the base class are added, so
 * callers see exactly these entries in this order.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// This type identifies resources that describe constituent parts of a managed resource.
    /// For example, a page in a book, an article in a magazine, and so forth.
    /// </summary>
    public sealed class XmpResourceRef : XmpComplexType
    {
        /// <inheritdoc />
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // The only array field; XmpArrayType.Ordered makes the order of its XmpText items
            // significant.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510155384), typeof(XmpText), XmpArrayType.Ordered, PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155419), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155394), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155439), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            // The one date-typed field, placed between the text values; moving it changes the
            // position at which callers find it.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155478), typeof(XmpDate), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            // From here to the end, eight single XmpText values follow, with the same full access
            // level and no tags.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155513), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155493), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155536), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155573), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155554), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155594), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155629), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155665), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
        }
    }
}
