/*
 * Extends the shared colorant descriptors with the four CMYK components, each an XmpReal with Full
 * access. One enumeration yields cyan, magenta, yellow and black first, then the three base
 * entries, seven in all.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Represents the Xmp Colorant CMYK.
    /// </summary>
    public sealed class XmpColorantCmyk : XmpColorantBase
    {
        /// <summary>
        /// Gets the descriptors.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Descriptors
        {
            get
            {
                yield return Simple<XmpReal>("xmpG:cyan", PropertyAccessLevels.Full);
                yield return Simple<XmpReal>("xmpG:magenta", PropertyAccessLevels.Full);
                yield return Simple<XmpReal>("xmpG:yellow", PropertyAccessLevels.Full);
                yield return Simple<XmpReal>("xmpG:black", PropertyAccessLevels.Full);
                // Re-yielding base.Descriptors appends swatchName, mode and type. Without this
                // loop a CMYK colorant would describe only its four components.
                foreach (var descriptor in base.Descriptors)
                {
                    yield return descriptor;
                }
            }
        }
    }
}
