/*
 * Lists the seventeen properties of XmpPhotoshopPackage by overriding GetPropertyDescriptors as an
 * iterator in this part of the partial class. Sixteen are single values made by CreateValue and
 * one is an unordered text array made by CreateArray. Each pairs a name looked up in StringTable
 * by a numeric key with its XMP value type, the Full access level and the tags it is filed under.
 * Seven pass an empty tag array, so they are described without any tag. The descriptors are built
 * lazily and anew on every enumeration, in the order written.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using System;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents an implementation of "Photoshop" schema of the XMP standards for working with metadata.
    /// </summary>
    /// <remarks>
    /// See <see href="https://www.adobe.io/xmp/docs/XMPNamespaces/photoshop/">XMP Specification: Photoshop schema</see>.
    /// </remarks>
    /// <seealso cref="XmpPackage" />
    public sealed partial class XmpPhotoshopPackage : XmpPackage
    {
        /// <summary>
        /// Gets an enumerator of all supported properties.
        /// </summary>
        /// <returns>Enumerable collection of supported properties.</returns>
        protected override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Text value under Content.Title; its name is fetched from StringTable each time this
            // line runs, not cached in this class.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510150516), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Title });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510150548), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Person.Contributor });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510150578), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Content.Type });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510150619), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.PropertyType.Location });
            // Integer-typed value under PropertyType.Color; a second Color descriptor further down
            // holds text, so the same tag covers two value types.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510150600), typeof(XmpInteger), PropertyAccessLevels.Full, new PropertyTag[] { Tags.PropertyType.Color });
            // Second of three text values tagged PropertyType.Location.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510150634), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.PropertyType.Location });
            // Array.Empty returns a shared zero-length array, so untagged properties need no new
            // tag array each time.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510148626), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            // The only date-typed value in this package, tagged Time.IntellectualContentCreated.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510148665), typeof(XmpDate), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Time.IntellectualContentCreated });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510148701), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510148678), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510148718), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.PropertyType.Color });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510148753), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510148790), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.Origin.Source });
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510148829), typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[] { Tags.PropertyType.Location });
            // Only array in this package: an unordered collection of text items with no tag.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510148811), typeof(XmpText), XmpArrayType.Unordered, PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510148834), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            // Last descriptor, an untagged integer value; enumeration ends after it.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510148928), typeof(XmpInteger), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
        }
    }
}
