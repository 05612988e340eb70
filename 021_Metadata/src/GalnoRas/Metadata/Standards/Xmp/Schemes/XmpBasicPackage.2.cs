/*
 * Lists the XMP Basic schema's property descriptors. Each name is looked up in StringTable by a
 * numeric key and paired with an XMP value type, an access level and, for most, a tag. Two
 * descriptors are arrays and the other eight are single values.
 */
using System.Collections;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using S = GalnoRas.Metadata.Standards.Xmp.XmpDate;
using T = GalnoRas.Metadata.Tagging.Tags;
using V = GalnoRas.Metadata.Common.PropertyAccessLevels;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents XMP Basic schema package.
    /// </summary>
    public sealed class XmpBasicPackage : XmpPackage
    {
        /// <summary>
        /// Hides the inherited GetProperties with new rather than overriding it, and yields lazily
        /// on each enumeration.
        /// </summary>
        private new IEnumerable<PropertyDescriptor> GetProperties()
        {
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145728), typeof(XmpText), V.Full, T.PropertyType.Link);
            // S aliases XmpDate in this file, so descriptors written with typeof(S) and
            // typeof(XmpDate) get the same date type.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145706), typeof(S), V.Full, T.Time.Created);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145751), typeof(XmpText), V.Full, T.Tool.Software);
            // An unordered array of text, tagged as an identifier.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510145789), typeof(XmpText), XmpArrayType.Unordered, V.Full, T.PropertyType.Identifier);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145770), typeof(XmpText), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145818), typeof(XmpDate), V.Full);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145793), typeof(S), V.Full, T.Time.Modified);
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145838), typeof(XmpText), V.Full);
            // The rating is typed as a real number, not an integer.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510145881), typeof(XmpReal), V.Full, T.Content.Rating);
            // This is the only descriptor here with V.Remove access instead of V.Full. Its
            // thumbnails form an alternative array rather than an unordered one.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510145866), typeof(XmpThumbnail), XmpArrayType.Alternative, V.Remove, T.Content.Thumbnail);
        }
    }
}
