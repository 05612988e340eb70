namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// Represents timecode container.
    /// </summary>
    /// <seealso cref="GalnoRas.Metadata.Standards.Xmp.XmpComplexType" />
    public sealed class XmpTimecode : XmpComplexType
    {
        /// <summary>
        /// Gets the descriptors of child properties.
        /// </summary>
        /// <returns>The descriptors of child properties.</returns>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Both children are text with full access and no tags. They are reported in yield
            // order, and no base descriptors are added.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510153918), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510153893), typeof(XmpText), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
        }
    }
}
