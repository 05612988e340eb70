using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Represents the base type for colorants of XMP packages.
    /// </summary>
    /// <seealso cref="XmpComplexType" />
    public class XmpColorantBase : XmpComplexType
    {
        /// <summary>
        /// Gets an enumerator of all supported properties.
        /// </summary>
        /// <returns>Enumerable collection of supported properties.</returns>
        protected override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // These are the fields exposed by each element of the Paged-Text colorant array. The
            // first is Read-only while the other two grant Full access, and none of them carries a
            // tag.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510149459), typeof(XmpText), PropertyAccessLevels.Read, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510149443), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510149491), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
        }
    }
}
