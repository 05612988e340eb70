/*
 * Converts between TIFF rational tags and raw property values that store each rational as its
 * double quotient, while Create turns each double back into an unsigned numerator and denominator.
 */
using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Describes metadata of TIFF rational tag.
    /// </summary>
    public sealed partial class TiffRationalTag : TiffArrayTag<TiffRational>
    {
        private static PropertyValue CreatePropertyValue(TiffRational[] value)
        {
            // Only the quotient survives here, so 2/4 and 1/2 give the same raw value 0.5.
            var rawValue = Array.ConvertAll(value, t => (double)t.Value);
            var newValue = new PropertyValue(rawValue);

            return newValue;
        }

        internal static TiffRationalTag Create(TiffTagID tagID, double[] rawValue)
        {
            var value = new TiffRational[rawValue.Length];
            for (var i = 0; i < rawValue.Length; i++)
            {
                var fraction = NumberMath.ToFraction(rawValue[i]);
                
                // Both parts must lie between 0 and uint.MaxValue, so a negative fraction or one
                // too large for uint makes the whole tag null.
                if (fraction.GetNumerator() >= uint.MinValue && fraction.GetNumerator() <= uint.MaxValue
                    && fraction.GetDenominator() >= uint.MinValue && fraction.GetDenominator() <= uint.MaxValue)
                {
                    value[i] = new TiffRational((uint)fraction.GetNumerator(), (uint)fraction.GetDenominator());
                }
                else
                {
                    return null;
                }
            }

            // The original doubles, not the quotients of the built fractions, become the raw
            // value.
            return new TiffRationalTag(tagID, value, new PropertyValue(rawValue));
        }
    }
}
