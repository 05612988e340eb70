using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents an implementation of "Rights Management" schema of the XMP standards for working with metadata.
    /// </summary>
    /// <remarks>
    /// See <see href="https://www.adobe.io/xmp/docs/XMPNamespaces/xmpRights/">XMP Specification: Rights Management schema</see>.
    /// </remarks>
    /// <seealso cref="XmpPackage" />
    public sealed partial class XmpRightsManagementPackage : XmpPackage
    {
        /// <summary>
        /// Gets an enumerator of all supported properties.
        /// </summary>
        /// <returns>Enumerable collection of supported properties.</returns>
        protected override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // This is the single list in this schema, and it is unordered.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510148969), typeof(XmpText), XmpArrayType.Unordered, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Legal.Owner });
            // This entry is built with CreateLangAlt, which takes no value type, unlike the other
            // two entries.
            yield return PropertyDescriptorFactory.CreateLangAlt(StringTable.GetTagName(-510149015), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Legal.UsageTerms });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510149050), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Legal.Copyright, Tags.PropertyType.Link });
        }
    }
}
