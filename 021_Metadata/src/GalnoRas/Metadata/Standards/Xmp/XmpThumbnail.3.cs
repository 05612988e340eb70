/*
 * Describes a thumbnail structure through four child descriptors under "./xmpGImg:", each with
 * full access and no tags, yielded lazily for the XmpComplexType base.
 */
using System.Collections.Generic;

using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.Xmp
{
    public sealed class XmpThumbnail : XmpComplexType
    {
        protected override IEnumerable<PropertyDescriptor> GetChildrenDescriptors()
        {
            yield return PropertyDescriptorFactory.Create("./xmpGImg:format", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
            // height and width are the only XmpInteger children, while format and image are text.
            yield return PropertyDescriptorFactory.Create("./xmpGImg:height", typeof(XmpInteger), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./xmpGImg:width", typeof(XmpInteger), PropertyAccessLevels.Full, new PropertyTag[0]);
            yield return PropertyDescriptorFactory.Create("./xmpGImg:image", typeof(XmpText), PropertyAccessLevels.Full, new PropertyTag[0]);
        }
    }
}
