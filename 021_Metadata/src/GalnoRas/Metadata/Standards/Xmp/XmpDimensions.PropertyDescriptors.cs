namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// The Dimensions type is used to describe the size of images, documents, and the like
    /// in physical units, optionally with a unit identifier.
    /// </summary>
    public sealed partial class XmpDimensions : XmpComplexType
    {
        /// <inheritdoc />
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // These three fields are the complete list, because this override does not append
            // anything from XmpComplexType. Two fields are reals and the last is text.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510156072), typeof(XmpReal), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510156118), typeof(XmpReal), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510156108), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
        }
    }
}
