/*
 * Widens unsigned 16-bit tag values to Int32 for the property value, and builds a tag from Int32
 * input only when every element fits.
 */
using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Represents the Classic TIFF-specific unsigned short tag.
    /// </summary>
    public sealed partial class TiffShortTag : TiffArrayTag<UInt16>
    {
        private static PropertyValue ToPropertyValue(UInt16[] value)
        {
            return new PropertyValue(Array.ConvertAll(value, x => (Int32) x));
        }

        /// <exclude/>
        internal static TiffShortTag CreateFromInts(TiffTagID id, Int32[] value)
        {
            UInt16[] rationals = new UInt16[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                // The accepted range is 0..65535, so -1 or 70000 makes the method return null. An
                // empty array skips the loop and yields an empty tag.
                if (value[i] >= UInt16.MinValue && value[i] <= UInt16.MaxValue)
                    rationals[i] = (UInt16) value[i];
                else
                    return null;
            }

            return new TiffShortTag(id, rationals, new PropertyValue(value));
        }
    }
}
