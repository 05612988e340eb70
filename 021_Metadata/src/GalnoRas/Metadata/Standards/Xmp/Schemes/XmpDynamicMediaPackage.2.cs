using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents an implementation of "Dynamic Media" schema of the XMP standards for working with metadata.
    /// </summary>
    /// <remarks>
    /// See <see href="https://www.adobe.io/xmp/docs/XMPNamespaces/xmpDM/">XMP Specification: Dynamic Media schema</see>.
    /// </remarks>
    /// <seealso cref="XmpPackage" />
    public sealed class XmpDynamicMediaPackage : XmpPackage
    {
        /// <summary>
        /// Gets an enumerator of all supported properties.
        /// </summary>
        /// <returns>Enumerable collection of supported properties.</returns>
        protected override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // The body is an iterator, so every enumeration runs it again and calls the factory
            // afresh for each entry. Descriptors come back in the order written here.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145124), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Tool.Hardware });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145164), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Person.Client });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145207), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Comment });
            // This entry is typed XmpTime and granted only Remove access, unlike the Full access
            // of the text entries around it.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145187), typeof(XmpTime), PropertyAccessLevels.Remove, new PropertyTag[] { Tags.Time.Duration });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145232), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Type });
            // This entry carries the same Comment tag as the entry three lines above.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145274), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Comment });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145249), typeof(XmpDate), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Time.Published });
        }
    }
}
