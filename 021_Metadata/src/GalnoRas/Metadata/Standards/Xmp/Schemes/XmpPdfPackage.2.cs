using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents an implementation of "PDF" schema of the XMP standards for working with metadata.
    /// </summary>
    /// <remarks>
    /// See <see href="https://www.adobe.io/xmp/docs/XMPNamespaces/pdf/">XMP Specification: PDF schema</see>.
    /// </remarks>
    /// <seealso cref="XmpPackage" />
    public sealed class XmpPdfPackage : XmpPackage
    {
        /// <summary>
        /// Gets an enumerator of all supported properties.
        /// </summary>
        /// <returns>Enumerable collection of supported properties.</returns>
        protected override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Keywords is held here as one XmpText value, not as an array.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510150463), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Keywords });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510150442), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.FileFormat });
            // This entry shares Tags.Tool.Software with an entry in the IPTC IIM schema.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510150487), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Tool.Software });
            // This is the only XmpBoolean among these schemas, and it carries no tags.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510150466), typeof(XmpBoolean), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
        }
    }
}
