namespace GalnoRas.Metadata.Standards.Xmp
{
    using System.Collections.Generic;
    using Tagging;
    using Common;

    /// <summary>
    /// XMP job type.
    /// </summary>
    public sealed partial class XmpJob : XmpComplexType
    {
        /// <summary>
        /// Gets property descriptors defined by type.
        /// </summary>
        /// <returns>Collection of property descriptors.</returns>
        protected override IEnumerable<PropertyDescriptor> GetTypedProperties()
        {
            // id [Text]
            yield return new PropertyDescriptor("id", typeof(XmpText));
            // name [Text]
            yield return new PropertyDescriptor("name", typeof(XmpText));
            // url [Text]
            yield return new PropertyDescriptor("url", typeof(XmpText));
        }
    }
}
