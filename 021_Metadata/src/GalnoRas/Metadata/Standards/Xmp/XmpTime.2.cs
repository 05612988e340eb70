namespace GalnoRas.Metadata.Standards.Xmp
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// The Time structure describes a discrete time interval with respect to a format-specified base.
    /// The base can be any specific capture media, such as a film, videotape, audiotape, and the like.
    /// For audiotapes, for example, this structure might represent time in hours, minutes, seconds, and frames,
    /// where the frames subdivide one second. The precision of 1/254000000th of a second is used to avoid round-off errors.
    /// </summary>
    public sealed class XmpTime : XmpComplexType
    {
        /// <inheritdoc />
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // A rational field comes first and an integer field second. The rational type holds a
            // fraction, which fits the summary's fine precision without round-off.
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510153826), typeof(XmpRational), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
            yield return PropertyDescriptorFactory.CreateValue(StringTable.GetTagName(-510153876), typeof(XmpInteger), PropertyAccessLevels.Full, Array.Empty<PropertyTag>());
        }
    }
}
