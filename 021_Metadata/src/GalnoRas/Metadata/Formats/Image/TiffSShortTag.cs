/*
 * Widens signed 16-bit tag values to Int32 for the property value, and builds a tag from Int32
 * input after range-checking each element.
 */
using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Represents the Classic TIFF-specific signed short tag.
    /// </summary>
    public sealed partial class TiffSShortTag : TiffArrayTag<System.Int16>
    {
        internal static PropertyValue ToPropertyValue(Int16[] value)
        {
            return new PropertyValue(Array.ConvertAll(value, x => (Int32) x));
        }

        /// <exclude/>
        internal static TiffSShortTag CreateFromInts(TiffTagID id, Int32[] value)
        {
            Int16[] rationals = new Int16[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                // Each element must lie in -32768..32767. For example, 40000 fails the check and
                // the whole call returns null; an empty array yields an empty tag.
                if (value[i] >= Int16.MinValue && value[i] <= Int16.MaxValue)
                    rationals[i] = (Int16) value[i];
                else
                    return null;
            }

            return new TiffSShortTag(id, rationals, new PropertyValue(value));
        }
    }
}
