/*
 * Converts between TIFF long tags, which store unsigned 32-bit values, and raw property values
 * that hold the same numbers as 64-bit longs.
 */
using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Describes metadata of TIFF long tag.
    /// </summary>
    public sealed partial class TiffLongTag : TiffArrayTag<uint>
    {
        private static PropertyValue CreatePropertyValue(uint[] value)
        {
            // Widening to long keeps every uint value unchanged, so this property value has the
            // shape that Create accepts.
            var rawValue = Array.ConvertAll(value, t => (long)t);
            var newValue = new PropertyValue(rawValue);

            return newValue;
        }

        internal static TiffLongTag Create(TiffTagID tagID, long[] rawValue)
        {
            var value = new uint[rawValue.Length];

            for (var i = 0; i < rawValue.Length; i++)
            {
                // A single value outside 0 to uint.MaxValue, such as -1 or 4294967296, abandons
                // the whole tag and returns null.
                if (rawValue[i] >= uint.MinValue && rawValue[i] <= uint.MaxValue)
                {
                    value[i] = (uint)rawValue[i];
                }
                else
                {
                    return null;
                }
            }

            return new TiffLongTag(tagID, value, new PropertyValue(rawValue));
        }
    }
}
