/*
 * Declares the child properties of an RGB colorant for metadata enumeration: three integer-valued
 * entries come first, followed by whatever the base colorant type declares.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// Represents RGB colorant container.
    /// </summary>
    /// <seealso cref="GalnoRas.Metadata.Standards.Xmp.XmpColorantBase" />
    public sealed class XmpColorantRgb : XmpColorantBase
    {
        /// <summary>
        /// Gets the descriptors of child properties.
        /// </summary>
        /// <returns>The descriptors of child properties.</returns>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Each name is looked up in the string table by its numeric key. All three entries are
            // full-access, integer-typed and carry no tags.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155865), typeof(XmpInteger), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155856), typeof(XmpInteger), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510155897), typeof(XmpInteger), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            // Base descriptors are appended after the own entries, so enumeration yields these
            // three before the inherited ones.
            foreach (var baseEntry in base.GetPropertyDescriptors())
            {
                yield return baseEntry;
            }
        }
    }
}
