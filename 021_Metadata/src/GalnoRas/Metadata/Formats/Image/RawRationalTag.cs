using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw.Tag;

namespace GalnoRas.Metadata.Formats.Image
{
	/// <summary>
	/// Represents IFD tags for rational numbers.
	/// </summary>
	public sealed partial class RawRationalTag : RawArrayTag<RawRational>
	{
		/// <summary>
		/// Each rational becomes its double Value, so a zero denominator yields infinity or NaN.
		/// </summary>
		private static PropertyValue CreateDoubles(RawRational[] value) =>
			new PropertyValue(System.Array.ConvertAll(value, input => input.Value));

		/// <summary>
		/// Returns null for the whole tag if any converted fraction has a part below zero or above
		/// uint.MaxValue. The original doubles are kept in the PropertyValue.
		/// </summary>
		internal static RawRationalTag Create(uint id, double[] value)
		{
			var result = new RawRational[value.Length];
			for (var i = 0; i < value.Length; i++)
			{
				NumberMath.Fraction rational = NumberMath.ToFraction(value[i]);
				if (rational.GetNumerator() >= 0 && rational.GetNumerator() <= uint.MaxValue && rational.GetDenominator() >= 0 && rational.GetDenominator() <= uint.MaxValue)
				{
					result[i] = new RawRational((uint)rational.GetNumerator(), (uint)rational.GetDenominator());
				}
				else
				{
					return null;
				}
			}
			return new RawRationalTag(id, result, new PropertyValue(value));
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to the current <see cref="RawRationalTag"/>.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			var expected = (obj as RawRationalTag)?.GetRawValue() as RawRational[];
			var actual = GetRawValue() as RawRational[];
			if (expected == null) return false;
			if (actual == null) return false;
			if (expected.Length != actual.Length) return false;
			for (int i = 0; i < expected.Length; i++)
			{
				// Compares by value with a tolerance of 0.1, so 1/2 equals 2/4 here and 0.5 equals
				// 0.55, unlike RawRational.Equals.
				if (System.Math.Abs(actual[i].Value - expected[i].Value) > 0.1) return false;
			}
			return true;
		}
	}
}
