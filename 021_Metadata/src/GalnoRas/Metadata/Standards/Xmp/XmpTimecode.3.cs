namespace GalnoRas.Metadata.Standards.Xmp
{
    using System.Collections.Generic;
    using Tagging;
    using Common;

    /// <summary>
    /// XMP timecode type.
    /// </summary>
    public sealed class XmpTimecode : XmpComplexType
    {
        /// <summary>
        /// Gets property descriptors defined by type.
        /// </summary>
        /// <returns>Collection of property descriptors.</returns>
        protected override IEnumerable<PropertyDescriptor> GetTypedProperties()
        {
            // timeValue [Text]
            yield return new PropertyDescriptor("timeValue", typeof(XmpText));
            // timeFormat [Closed Choice of Text]
            yield return new PropertyDescriptor("timeFormat", typeof(XmpText));
        }
    }
}
