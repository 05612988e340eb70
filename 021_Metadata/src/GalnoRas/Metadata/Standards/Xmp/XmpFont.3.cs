/*
 * Supplies an XmpComplexType with the child properties of a font structure, one descriptor per
 * field. Each descriptor is built by PropertyDescriptorFactory.Create from a path relative to the
 * structure, a value type, full access and an empty tag array, and the sequence keeps the order of
 * the yield statements.
 */
using System.Collections.Generic;

using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.Xmp
{
    public sealed class XmpFont : XmpComplexType
    {
        /// <summary>
        /// This is an iterator, so no descriptor is created until the caller enumerates. Each new
        /// enumeration runs the body again and calls Create afresh.
        /// </summary>
        protected override IEnumerable<PropertyDescriptor> GetChildrenDescriptors()
        {
            // childFontFiles is the only child here passed an XmpArrayType, which declares it an
            // ordered array of XmpText items; the other seven are single values.
            yield return PropertyDescriptorFactory.Create("./stFnt:childFontFiles", typeof(XmpText), XmpArrayType.Ordered, PropertyAccessLevels.Full, new PropertyTag[0]);
            // composite is the only Boolean child; every remaining field is text.
            yield return PropertyDescriptorFactory.Create("./stFnt:composite", typeof(XmpBoolean), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./stFnt:fontFace", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./stFnt:fontFamily", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./stFnt:fontFile", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./stFnt:fontName", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./stFnt:fontType", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./stFnt:versionString", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
        }
    }
}
