/*
 * Adds the three Lab components ahead of the shared colorant entries, so one enumeration yields L,
 * A, B, swatchName, mode and type, six in all.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Represents the Xmp Colorant Lab.
    /// </summary>
    public sealed class XmpColorantLab : XmpColorantBase
    {
        /// <summary>
        /// Gets the descriptors.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Descriptors
        {
            get
            {
                yield return Simple<XmpReal>("xmpG:L", PropertyAccessLevels.Full);
                // A and B are typed XmpInteger, while L above is XmpReal.
                yield return Simple<XmpInteger>("xmpG:A", PropertyAccessLevels.Full);
                yield return Simple<XmpInteger>("xmpG:B", PropertyAccessLevels.Full);
                foreach (var descriptor in base.Descriptors)
                {
                    yield return descriptor;
                }
            }
        }
    }
}
