/*
 * Lists the three child properties of a job container as lazily produced descriptors. Each is a
 * full-access text value whose name is looked up in the string table.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// Represents job ticket container.
    /// </summary>
    /// <seealso cref="GalnoRas.Metadata.Standards.Xmp.XmpComplexType" />
    public sealed partial class XmpJob : XmpComplexType
    {
        /// <summary>
        /// Gets the descriptors of child properties.
        /// </summary>
        /// <returns>The descriptors of child properties.</returns>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Unlike the colorant type, this iterator does not append base descriptors, so exactly
            // these three untagged entries are exposed.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510156521), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510156576), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510156553), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
        }
    }
}
