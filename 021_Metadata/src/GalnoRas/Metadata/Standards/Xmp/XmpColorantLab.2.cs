namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// The structure defines an XMP Colorant for an L*a*b* color destination. An object of type "xmpColorant"
    /// that refers data specified by the L*a*b* device-independent color space.
    /// </summary>
    public sealed class XmpColorantLab : XmpColorantBase
    {
        /// <inheritdoc />
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // One real field is followed by two integer fields. Unlike the CMYK colorant, this one
            // mixes XmpReal and XmpInteger.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155778), typeof(XmpReal), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155831), typeof(XmpInteger), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155820), typeof(XmpInteger), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());

            // The base colorant fields are appended after these, in the same position as in the
            // CMYK variant.
            foreach (var descriptor in base.GetPropertyDescriptors())
                yield return descriptor;
        }
    }
}
