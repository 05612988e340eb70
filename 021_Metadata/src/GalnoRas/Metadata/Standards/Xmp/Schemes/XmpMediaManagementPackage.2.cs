using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents an implementation of "Media Management" schema of the XMP standards for working with metadata.
    /// </summary>
    /// <remarks>
    /// See <see href="https://www.adobe.io/xmp/docs/XMPNamespaces/xmpMM/">XMP Specification: Media Management schema</see>.
    /// </remarks>
    /// <seealso cref="XmpPackage" />
    public sealed class XmpMediaManagementPackage : XmpPackage
    {
        /// <summary>
        /// Gets an enumerator of all supported properties.
        /// </summary>
        /// <returns>Enumerable collection of supported properties.</returns>
        protected override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // This entry is built on XmpResourceRef and limited to Remove access. The text entry
            // two lines down carries the same Source tag.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510149877), typeof(XmpResourceRef), PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Origin.Source });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510149917), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.PropertyType.Identifier });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510149900), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Origin.Source });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510149931), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Version });
            // This is an Ordered array of XmpVersion that shares the Version tag with the single
            // text value above. Like the first entry, it gets only Remove access.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510149969), typeof(XmpVersion), XmpArrayType.Ordered, PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Content.Version });
        }
    }
}
