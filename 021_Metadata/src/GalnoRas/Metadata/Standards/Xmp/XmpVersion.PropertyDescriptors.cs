/*
 * Lists the four child properties of a version container in a fixed order: three text values and
 * one date value, all full-access and untagged.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// Represents version container.
    /// </summary>
    /// <seealso cref="GalnoRas.Metadata.Standards.Xmp.XmpComplexType" />
    public sealed partial class XmpVersion : XmpComplexType
    {
        /// <summary>
        /// Gets the descriptors of child properties.
        /// </summary>
        /// <returns>The descriptors of child properties.</returns>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Names are resolved through the string table only when the sequence is enumerated,
            // because an iterator body does not run until it is iterated.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510154014), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510153995), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            // This third entry is the only date-typed one, declared as XmpDate rather than
            // XmpText.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510154040), typeof(XmpDate), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510154079), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
        }
    }
}
