namespace GalnoRas.Metadata.Standards.Xmp
{
    using System.Collections.Generic;
    using Common;

    /// <summary>
    /// XMP version type.
    /// </summary>
    public sealed partial class XmpVersion : XmpComplexType
    {
        /// <summary>
        /// Gets property descriptors defined by type.
        /// </summary>
        /// <returns>Collection of property descriptors.</returns>
        protected override IEnumerable<PropertyDescriptor> GetTypedProperties()
        {
            // comments [Text]
            yield return new PropertyDescriptor("comments", typeof(XmpText));
            // event [Text]
            yield return new PropertyDescriptor("event", typeof(XmpText));
            // modifyDate [Date]
            yield return new PropertyDescriptor("modifyDate", typeof(XmpDate));
            // modifier [Text]
            yield return new PropertyDescriptor("modifier", typeof(XmpText));
        }
    }
}
