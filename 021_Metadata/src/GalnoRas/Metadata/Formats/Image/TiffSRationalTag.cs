/*
 * Bridges signed TIFF rationals and doubles. ToPropertyValue turns stored fractions into doubles,
 * and CreateFromDoubles converts doubles one by one into fractions to build a tag.
 */
using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Represents the Classic TIFF-specific signed rational tag.
    /// </summary>
    public sealed partial class TiffSRationalTag : TiffArrayTag<TiffSRational>
    {
        private static PropertyValue ToPropertyValue(TiffSRational[] value)
        {
            return new PropertyValue(Array.ConvertAll(value, x => (double) x));
        }

        /// <exclude/>
        internal static TiffSRationalTag CreateFromDoubles(TiffTagID id, double[] value)
        {
            TiffSRational[] fractions = new TiffSRational[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                var rational = NumberMath.ToFraction(value[i]);
                // Both the numerator and the denominator must fit in Int32. If any value is out of
                // range, the whole call returns null, never a partly filled tag.
                if (rational.GetNumerator() >= int.MinValue && rational.GetNumerator() <= int.MaxValue &&
                    rational.GetDenominator() >= int.MinValue && rational.GetDenominator() <= int.MaxValue)
                    fractions[i] = new TiffSRational((int) rational.GetNumerator(), (int) rational.GetDenominator());
                else
                    return null;
            }

            // The property value keeps the caller's doubles rather than values recomputed from the
            // fractions.
            return new TiffSRationalTag(id, fractions, new PropertyValue(value));
        }
    }
}
