namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// The structure defines an XMP Colorant for a CMYK color destination. An object of type "xmpColorant"
    /// that refers to a destination that uses cyan, magenta, yellow, and black inks.
    /// </summary>
    public sealed class XmpColorantCmyk : XmpColorantBase
    {
        /// <inheritdoc />
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // The four real-valued fields come first and the shared colorant fields come after
            // them. Keep this order stable, since callers see the descriptors in the order they
            // are yielded.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510149621), typeof(XmpReal), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510149605), typeof(XmpReal), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155800), typeof(XmpReal), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510149580), typeof(XmpReal), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());

            // This appends the fields common to every colorant. The iterator is lazy, so the base
            // descriptors are produced only when enumeration gets this far.
            foreach (var descriptor in base.GetPropertyDescriptors())
                yield return descriptor;
        }
    }
}
