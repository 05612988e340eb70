/*
 * Declares the swatch properties shared by the colorant types. The CMYK and Lab classes yield
 * these after their own entries by enumerating base.Descriptors.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Represents the Xmp Colorant Base.
    /// </summary>
    public class XmpColorantBase : XmpComplexType
    {
        /// <summary>
        /// Gets the descriptors.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Descriptors
        {
            get
            {
                // swatchName gets only PropertyAccessLevels.Read, while mode and type get Full.
                yield return Simple<XmpText>("xmpG:swatchName", PropertyAccessLevels.Read);
                yield return Simple<XmpText>("xmpG:mode", PropertyAccessLevels.Full);
                yield return Simple<XmpText>("xmpG:type", PropertyAccessLevels.Full);
            }
        }
    }
}
