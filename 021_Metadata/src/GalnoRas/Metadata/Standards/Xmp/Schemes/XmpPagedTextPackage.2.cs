using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents an implementation of "Paged-Text" schema of the XMP standards for working with metadata.
    /// </summary>
    /// <remarks>
    /// See <see href="https://www.adobe.io/xmp/docs/XMPNamespaces/xmpTPg/">XMP Specification: Paged-Text schema</see>.
    /// </remarks>
    /// <seealso cref="XmpPackage" />
    public sealed class XmpPagedTextPackage : XmpPackage
    {
        /// <summary>
        /// Gets an enumerator of all supported properties.
        /// </summary>
        /// <returns>Enumerable collection of supported properties.</returns>
        protected override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Elements are typed as XmpColorantBase, whose own descriptors are listed in that
            // class. Like the font array below, this list gets only Remove access.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510150243), typeof(XmpColorantBase), XmpArrayType.Ordered, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.PropertyType.Color });
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510150282), typeof(XmpFont), XmpArrayType.Unordered, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.PropertyType.Font });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510150325), typeof(XmpInteger), PropertyAccessLevels.Full, new PropertyTag[] { Tags.PropertyType.Measure });
            // This ordered text array is declared with no tags, so no tag category points to it.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510150305), typeof(XmpText), XmpArrayType.Ordered, PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
        }
    }
}
