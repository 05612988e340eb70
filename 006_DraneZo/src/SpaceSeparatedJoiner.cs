/*
 * Joins a sequence of AnimatedLength3 values into one string, each value formatted by
 * ConverterRegistry.
 */
using System.Collections.Generic;
using Aspose.Doc.ML;

internal sealed class SpaceSeparatedJoiner : TypedSerializerBase<IEnumerable<AnimatedLength3>>
{
	public override string ConvertToString(IEnumerable<AnimatedLength3> value, FormatProvider provider)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		using (IEnumerator<AnimatedLength3> enumerator = value.GetEnumerator())
		{
			// The first value is written alone and each later one after a single space, so values
			// are separated by exactly one space and an empty sequence yields an empty string.
			if (enumerator.MoveNext())
			{
				stringBuilder.Append(ConverterRegistry.FormatValue(enumerator.Current));
			}
			while (enumerator.MoveNext())
			{
				stringBuilder.Append(' ').Append(ConverterRegistry.FormatValue(enumerator.Current));
			}
		}
		return stringBuilder.ToString();
	}
}
