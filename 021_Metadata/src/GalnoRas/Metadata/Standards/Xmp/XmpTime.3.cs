/*
 * Declares a two-field time structure whose descriptors carry full access and no tags.
 */
using System.Collections.Generic;

using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.Xmp
{
    public sealed class XmpTime : XmpComplexType
    {
        protected override IEnumerable<PropertyDescriptor> GetChildrenDescriptors()
        {
            // scale is typed XmpRational and value is typed XmpInteger, so the two children use
            // different value types.
            yield return PropertyDescriptorFactory.Create("./stDim:scale", typeof(XmpRational), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./stDim:value", typeof(XmpInteger), PropertyAccessLevels.Full, new PropertyTag[0]);
        }
    }
}
