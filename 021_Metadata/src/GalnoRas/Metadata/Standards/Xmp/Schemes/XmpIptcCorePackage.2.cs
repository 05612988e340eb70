using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents an implementation of "IPTC Core" schema of the XMP standards for working with metadata.
    /// </summary>
    /// <remarks>
    /// See <see href="https://www.adobe.io/xmp/docs/XMPNamespaces/iptcCore/">XMP Specification: IPTC Core schema</see>.
    /// </remarks>
    /// <seealso cref="XmpPackage" />
    public sealed class XmpIptcCorePackage : XmpPackage
    {
        /// <summary>
        /// Gets an enumerator of all supported properties.
        /// </summary>
        /// <returns>Enumerable collection of supported properties.</returns>
        protected override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // This is the only list in this schema, an unordered XmpText array built with
            // CreateArray. The other entries are single values.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510152435), typeof(XmpText), XmpArrayType.Unordered, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Subject });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510152466), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Type });
            // This entry and the next both carry the Location tag, so the tag alone does not tell
            // them apart.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510152495), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.PropertyType.Location });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510152531), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.PropertyType.Location });
        }
    }
}
