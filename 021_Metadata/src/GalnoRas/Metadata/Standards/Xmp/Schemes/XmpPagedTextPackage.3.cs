/*
 * Lists the descriptors for the xmpTPg properties, yielded lazily in the order written each time
 * the getter is enumerated. The colorant and font arrays get only PropertyAccessLevels.Remove,
 * while MaxPageSize and PlateNames get Full.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.Xmp.Schemes
{
    /// <summary>
    /// Represents the Xmp Paged Text package.
    /// </summary>
    public sealed class XmpPagedTextPackage : XmpPackage
    {
        /// <summary>
        /// Gets the descriptors.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Descriptors
        {
            get
            {
                yield return Array<XmpColorantBase>("xmpTPg:Colorants", XmpArrayType.Ordered, PropertyAccessLevels.Remove, Tags.PropertyType.Color);
                yield return Array<XmpFont>("xmpTPg:Fonts", XmpArrayType.Unordered, PropertyAccessLevels.Remove, Tags.PropertyType.Font);
                yield return Simple<XmpInteger>("xmpTPg:MaxPageSize", PropertyAccessLevels.Full, Tags.PropertyType.Measure);
                // No tag argument is given for PlateNames, unlike the three entries above it.
                yield return Array<XmpText>("xmpTPg:PlateNames", XmpArrayType.Ordered, PropertyAccessLevels.Full);
            }
        }
    }
}
