/*
 * Describes an RGB colorant's schema by yielding integer descriptors for red, green and blue, then
 * every descriptor the base colorant class supplies.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// Represents RGB colorant.
    /// </summary>
    public sealed class XmpColorantRgb : XmpColorantBase
    {
        /// <inheritdoc />
        protected override IEnumerable<PropertyDescriptor> GetSchemaProperties()
        {
            // Iterator order is preserved, so enumerators see Red, Green, Blue before any
            // inherited property.
            yield return CreateInheritedPropertyDescriptor<XmpInteger>(XmpColorantRgbPropertyNames.Red);
            yield return CreateInheritedPropertyDescriptor<XmpInteger>(XmpColorantRgbPropertyNames.Green);
            yield return CreateInheritedPropertyDescriptor<XmpInteger>(XmpColorantRgbPropertyNames.Blue);
            // The base sequence is only enumerated once the three channels have been consumed.
            foreach (PropertyDescriptor descriptor in base.GetSchemaProperties())
            {
                yield return descriptor;
            }
        }
    }
}
