/*
 * Converts between TIFF signed byte tags and raw property values that hold the same numbers as
 * ints.
 */
using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Describes TIFF SBYTE tag.
    /// </summary>
    public sealed partial class TiffSByteTag : TiffArrayTag<sbyte>
    {
        private static PropertyValue CreatePropertyValue(sbyte[] value)
        {
            // Each sbyte widens to int without change, matching the int array that Create takes.
            var rawValue = Array.ConvertAll(value, t => (int)t);
            var newValue = new PropertyValue(rawValue);

            return newValue;
        }

        internal static TiffSByteTag Create(TiffTagID tagID, int[] rawValue)
        {
            var value = new sbyte[rawValue.Length];
            for (var i = 0; i < rawValue.Length; i++)
            {
                // A value outside -128 to 127, such as 200, makes Create return null instead of
                // being wrapped by the cast, while -128 and 127 pass.
                if (rawValue[i] >= sbyte.MinValue && rawValue[i] <= sbyte.MaxValue)
                {
                    value[i] = (sbyte)rawValue[i];
                }
                else
                {
                    return null;
                }
            }

            return new TiffSByteTag(tagID, value, new PropertyValue(rawValue));
        }
    }
}
