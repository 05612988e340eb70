/*
 * Declares the child properties of a resource reference structure for an XmpComplexType, yielding
 * thirteen descriptors under the "./st:" prefix in declaration order. Each uses full access and an
 * empty tag array, so the descriptors differ only in path, value type and, for one entry, array
 * kind.
 */
using System.Collections.Generic;

using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.Xmp
{
    public sealed class XmpResourceRef : XmpComplexType
    {
        /// <summary>
        /// As an iterator, this method builds the descriptors only when enumerated, and it builds
        /// new ones on each enumeration. Adding a child means adding one more yield with its
        /// relative path and type.
        /// </summary>
        protected override IEnumerable<PropertyDescriptor> GetChildrenDescriptors()
        {
            // alternatePaths is the only array in this structure, declared as an ordered array of
            // XmpText.
            yield return PropertyDescriptorFactory.Create("./st:alternatePaths", typeof(XmpText), XmpArrayType.Ordered, PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./st:documentID", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./st:fromPart", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./st:instanceID", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            // lastModifyDate is the only child typed XmpDate. The remaining entries, such as
            // documentID, instanceID and the manager and rendition fields, are plain text.
            yield return PropertyDescriptorFactory.Create("./st:lastModifyDate", typeof(XmpDate), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./st:manager", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./st:managerVariant", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./st:manageTo", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./st:manageUI", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./st:maskMarkers", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./st:originalDocumentID", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./st:renditionClass", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./st:renditionParams", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
        }
    }
}
