/*
 * Declares the properties of XmpIptcIimPackage by overriding GetPropertyDescriptors as an iterator
 * that yields ten descriptors: seven single values made by CreateValue and three unordered arrays
 * made by CreateArray. Each descriptor pairs a name fetched from StringTable by a numeric key with
 * the XMP value type it holds, the access level and the tags it is filed under. Because the method
 * is an iterator, the descriptors are created lazily and afresh on every enumeration, in the order
 * written.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents an implementation of "IPTC IIM" schema of the XMP standards for working with metadata.
    /// </summary>
    /// <remarks>
    /// See <see href="https://www.adobe.io/xmp/docs/XMPNamespaces/iptcIIMMeta/">XMP Specification: IPTC IIM schema</see>.
    /// </remarks>
    /// <seealso cref="XmpPackage" />
    public sealed class XmpIptcIimPackage : XmpPackage
    {
        /// <summary>
        /// Gets an enumerator of all supported properties.
        /// </summary>
        /// <returns>Enumerable collection of supported properties.</returns>
        protected override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Single text value tagged Content.Subject; the next descriptor carries the same tag,
            // so that tag alone does not single out one property in this package.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510151016), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Subject });
            // Built with CreateArray rather than CreateValue, so it holds an unordered collection
            // of text items instead of one value.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510151051), typeof(XmpText), XmpArrayType.Unordered, PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Subject });
            // Three date-typed values follow, each filed under a different time tag: Published,
            // Expired and Created.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510151086), typeof(XmpDate), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Time.Published });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510151121), typeof(XmpDate), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Time.Expired });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510151164), typeof(XmpDate), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Time.Created });
            // Software and SoftwareVersion are kept as two separate text descriptors rather than
            // one combined value.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510151199), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Tool.Software });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510151170), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Tool.SoftwareVersion });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510151205), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Language });
            // Two unordered text arrays share the Location tag, again leaving that tag attached to
            // more than one descriptor.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510151248), typeof(XmpText), XmpArrayType.Unordered, PropertyAccessLevels.Full, new PropertyTag[] { Tags.PropertyType.Location });
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510151283), typeof(XmpText), XmpArrayType.Unordered, PropertyAccessLevels.Full, new PropertyTag[] { Tags.PropertyType.Location });
        }
    }
}
