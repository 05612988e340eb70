/*
 * Describes a width, height and unit triple: stDim:w and stDim:h as XmpReal and stDim:unit as
 * text, all with Full access and no tags, yielded in that order on each enumeration.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
	/// <summary>
	/// Represents the dimensions.
	/// </summary>
    public sealed partial class XmpDimensions : XmpComplexType
    {
        /// <summary>
        /// Gets the descriptors.
        /// </summary>
        public override IEnumerable<PropertyDescriptor> Descriptors
        {
            get
            {
                yield return Simple<XmpReal>("stDim:w", PropertyAccessLevels.Full);
                yield return Simple<XmpReal>("stDim:h", PropertyAccessLevels.Full);
                yield return Simple<XmpText>("stDim:unit", PropertyAccessLevels.Full);
            }
        }
    }
}
