using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents an implementation of "IPTC Extension" schema of the XMP standards for working with metadata.
    /// </summary>
    /// <remarks>
    /// See <see href="https://www.adobe.io/xmp/docs/XMPNamespaces/iptcExt/">XMP Specification: IPTC Extension schema</see>.
    /// </remarks>
    /// <seealso cref="XmpPackage" />
    public sealed class XmpIptcExtensionPackage : XmpPackage
    {
        /// <summary>
        /// Gets an enumerator of all supported properties.
        /// </summary>
        /// <returns>Enumerable collection of supported properties.</returns>
        protected override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Three entries carry Tags.Person.Model: this single text value and two arrays further
            // down.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510152664), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Person.Model });
            // This array and the next are both unordered XmpText arrays tagged Company.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510152696), typeof(XmpText), XmpArrayType.Unordered, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Corporate.Company });
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510150666), typeof(XmpText), XmpArrayType.Unordered, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Corporate.Company });
            // The element type here is XmpInteger rather than XmpText, though the array shares the
            // Model tag with its neighbours.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510150692), typeof(XmpInteger), XmpArrayType.Unordered, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Person.Model });
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510150727), typeof(XmpText), XmpArrayType.Unordered, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Person.Model });
            // This single text value is the only Identifier-tagged entry in the schema.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510150759), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.PropertyType.Identifier });
        }
    }
}
