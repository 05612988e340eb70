/*
 * Lists the child properties of a resource event structure as descriptors whose paths are relative
 * to the structure ("./stEvt:..."). All six are single values with full access and no tags,
 * yielded lazily in declaration order.
 */
using System.Collections.Generic;

using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.Xmp
{
    public sealed class XmpResourceEvent : XmpComplexType
    {
        protected override IEnumerable<PropertyDescriptor> GetChildrenDescriptors()
        {
            yield return PropertyDescriptorFactory.Create("./stEvt:action", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            // changed is declared as XmpText, not as an array, so it is handled as a single value.
            yield return PropertyDescriptorFactory.Create("./stEvt:changed", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./stEvt:instanceID", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./stEvt:parameters", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./stEvt:softwareAgent", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            // when is the only date-typed child here; all the others are XmpText.
            yield return PropertyDescriptorFactory.Create("./stEvt:when", typeof(XmpDate), PropertyAccessLevels.Full, new PropertyTag[0]);
        }
    }
}
