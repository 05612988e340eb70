/*
 * Describes the fields of the XMP Font structure by yielding eight property descriptors in a fixed
 * order: one ordered text array, one boolean and six text values, each with full access and an
 * empty tag list. The sequence is lazy, so every enumeration runs the body again and calls the
 * factory anew. Nothing from the base class is appended, so only these eight entries appear.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// The Font type is used to describe a single font - not a font family. Each instance represents references a single resource.
    /// </summary>
    public sealed class XmpFont : XmpComplexType
    {
        /// <inheritdoc />
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // The one array field; its items are XmpText, and XmpArrayType.Ordered makes the order
            // of those items significant.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510156254), typeof(XmpText), XmpArrayType.Ordered, PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            // The only field typed XmpBoolean rather than text.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510156225), typeof(XmpBoolean), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            // The six entries from here on are single XmpText values, and callers see them in
            // exactly this order.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510156271), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510156316), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510156291), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510156332), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510156369), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510156414), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
        }
    }
}
