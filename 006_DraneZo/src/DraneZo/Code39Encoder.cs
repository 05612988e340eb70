/*
 * Turns a string into Code 39 widths: it wraps the string in '*' start and stop characters, maps
 * each character to nine widths (narrow 1.0 or wide ratio), and adds a narrow gap between
 * characters.
 */
using System;
using System.Collections.Generic;

namespace DraneZo
{
	internal sealed partial class Code39Encoder
	{
		private readonly Dictionary<char, byte[]> patterns;

		internal Code39Encoder()
		{
			this.patterns = new Dictionary<char, byte[]>();
			this.InitializePatterns();
		}

		internal SampleBuffer Encode(string value, double ratio, int count)
		{
			if (!value.StartsWith("*"))
			{
				value = "*" + value;
			}
			if (!value.EndsWith("*"))
			{
				value += "*";
			}
			// "AB" becomes "*AB*": 4 * 10 - 1 = 39 entries, nine per character plus three gaps.
			SampleBuffer result = new SampleBuffer(value.Length * 10 - 1);
			// Clamps ratio to the range 2.2 to 3.0; for example, 4 becomes 3.0.
			ratio = Math.Min(Math.Max(ratio, 2.2), 3.0);
			result.SetLastValue(ratio);
			result.SetLabel(value);
			result.SetCount(count);
			for (int i = 0; i < value.Length; i++)
			{
				// A character without a pattern throws KeyNotFoundException.
				byte[] pattern = this.patterns[value[i]];
				double[] widths = new double[9];
				for (int j = 0; j < pattern.Length; j++)
				{
					widths[j] = ((pattern[j] == 1) ? 1.0 : ratio);
				}
				result.AddRange(widths);
				if (i < value.Length - 1)
				{
					result.Add(1.0);
				}
			}
			return result;
		}
	}
}
