using System;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw.Tag;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Describes RAW signed rational tag.
    /// </summary>
    public sealed partial class RawSRationalTag : RawArrayTag<RawSRational>
    {
        /// <summary>
        /// Keeps only each rational's double quotient, for example 1/3 becomes 0.333…. The separate
        /// numerator and denominator are not stored in the property.
        /// </summary>
        private static PropertyValue CreatePropertyValue(RawSRational[] value)
        {
            var rawValue = Array.ConvertAll(value, t => (double)t.Value);
            var newValue = new PropertyValue(rawValue);

            return newValue;
        }

        internal static RawSRationalTag Create(uint id, double[] rawValue)
        {
            var value = new RawSRational[rawValue.Length];
            for (var i = 0; i < rawValue.Length; i++)
            {
                // Each double is turned back into a fraction. If any numerator or denominator
                // falls outside int range, the whole call returns null.
                var fraction = NumberMath.ToFraction(rawValue[i]);

                if (fraction.GetNumerator() >= int.MinValue && fraction.GetNumerator() <= int.MaxValue
                    && fraction.GetDenominator() >= int.MinValue && fraction.GetDenominator() <= int.MaxValue)
                {
                    value[i] = new RawSRational((int)fraction.GetNumerator(), (int)fraction.GetDenominator());
                }
                else
                {
                    return null;
                }
            }

            // The property value is built from the caller's doubles as given.
            return new RawSRationalTag(id, value, new PropertyValue(rawValue));
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        ///   <c>true</c> if the specified object  is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var value1 = (obj as RawSRationalTag)?.GetRawValue() as RawSRational[];
            var value2 = GetRawValue() as RawSRational[];

            if (value1 == null || value2 == null)
            {
                return false;
            }

            if (value1.Length != value2.Length) return false;
            for (var i = 0; i < value1.Length; i++)
            {
                // Compares quotients within 0.001, unlike RawSRational.Equals. So 1/3 and 333/1000
                // count as equal here, since they differ by about 0.00033.
                if (Math.Abs(value2[i].Value - value1[i].Value) > 0.001) return false;
            }

            return true;
        }
    }
}
