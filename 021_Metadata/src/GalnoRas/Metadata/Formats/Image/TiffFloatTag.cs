/*
 * Builds a float TIFF tag from double values: every element must fit the float range, or no tag is
 * made, and the original doubles stay as the raw property value.
 */
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Describes metadata of TIFF float tag.
    /// </summary>
    public sealed partial class TiffFloatTag : TiffArrayTag<float>
    {
        internal static TiffFloatTag Create(TiffTagID tagID, double[] rawValue)
        {
            var value = new float[rawValue.Length];
            for (var i = 0; i < rawValue.Length; i++)
            {
                // NaN fails both comparisons and infinities fall outside the range, so either
                // makes Create return null, while in-range values can still lose precision in the
                // cast.
                if (rawValue[i] >= float.MinValue && rawValue[i] <= float.MaxValue)
                {
                    value[i] = (float)rawValue[i];
                }
                else
                {
                    return null;
                }
            }

            return new TiffFloatTag(tagID, value, new PropertyValue(rawValue));
        }
    }
}
