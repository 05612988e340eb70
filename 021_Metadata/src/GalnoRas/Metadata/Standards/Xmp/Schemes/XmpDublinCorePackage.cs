/*
 * Lists the Dublin Core XMP schema's property descriptors: fifteen properties, each named by a
 * StringTable key with full access. Four are single text values, eight are arrays with a given
 * ordering kind, and three are language-alternative texts. All but three carry tags.
 */
using System.Collections;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;
using T = GalnoRas.Metadata.Tagging.Tags;
using V = GalnoRas.Metadata.Common.PropertyAccessLevels;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents XMP Dublin Core schema package.
    /// For details see: https://www.dublincore.org/specifications/dublin-core/dcmi-terms/
    /// </summary>
    public sealed class XmpDublinCorePackage : XmpPackage
    {
        /// <summary>
        /// The new modifier hides the inherited GetProperties rather than overriding it. The
        /// descriptors are rebuilt lazily on every enumeration.
        /// </summary>
        private new IEnumerable<PropertyDescriptor> GetProperties()
        {
            // Contributors form an unordered text array.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510361218), typeof(XmpText), XmpArrayType.Unordered, V.Full, T.Person.Contributor);
            // This single text value has no tag.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510361263), typeof(XmpText), V.Full);
            // Creators use an ordered array, unlike the unordered contributor and publisher
            // arrays.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510361305), typeof(XmpText), XmpArrayType.Ordered, V.Full, T.Person.Creator);
            // This is the only array of dates here. It is ordered and carries no tag.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510361290), typeof(XmpDate), XmpArrayType.Ordered, V.Full);
            yield return PropertyDescriptorFactory.CreateLangAlt(StringTable.GetTagName(-510361344), V.Full, T.Content.Description);
            // This is tagged FileFormat, the same tag the IPTC envelope record gives its data set
            // 20.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510361317), typeof(XmpText), V.Full, T.Content.FileFormat);
            // The identifier is a single text value, while the XMP Basic schema declares its
            // identifier as an unordered array.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510361490), typeof(XmpText), V.Full, T.PropertyType.Identifier);
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510361365), typeof(XmpText), XmpArrayType.Unordered, V.Full, T.Content.Language);
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510361351), typeof(XmpText), XmpArrayType.Unordered, V.Full, T.Person.Publisher);
            // This is an unordered text array with no tag.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510361394), typeof(XmpText), XmpArrayType.Unordered, V.Full);
            yield return PropertyDescriptorFactory.CreateLangAlt(StringTable.GetTagName(-510361442), V.Full, T.Legal.Copyright);
            // This is a single text value tagged as the source.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510361380), typeof(XmpText), V.Full, T.Origin.Source);
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510361428), typeof(XmpText), XmpArrayType.Unordered, V.Full, T.Content.Subject);
            yield return PropertyDescriptorFactory.CreateLangAlt(StringTable.GetTagName(-510361469), V.Full, T.Content.Title);
            // The last descriptor is an unordered array tagged as the content type.
            yield return PropertyDescriptorFactory.CreateArray(StringTable.GetTagName(-510361460), typeof(XmpText), XmpArrayType.Unordered, V.Full, T.Content.Type);
        }
    }
}
