/*
 * Converts a delimited string into an int or double array. The separator goes to Regex.Split, so
 * it is read as a regular expression pattern and not as literal text. Empty text yields null, and
 * any piece that fails to parse throws.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

internal sealed class ArrayParser
{
	public static int[] ParseInts(string text, string separator)
	{
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		int[] array;
		// An empty separator means the whole text is parsed as a single value, which gives a
		// one-element array.
		if (string.IsNullOrEmpty(separator))
		{
			int[] array2 = new int[1];
			array = array2;
			array2[0] = int.Parse(text);
			return array;
		}
		// Regex.Split always returns at least one piece, so an empty piece, such as the middle of
		// "1,,2" with a comma separator, reaches int.Parse and throws.
		string[] array3 = Regex.Split(text, separator);
		int num = array3.Length;
		if (num == 0)
		{
			return null;
		}
		array = new int[num];
		for (int i = 0; i < num; i++)
		{
			array[i] = int.Parse(array3[i]);
		}
		return array;
	}

	public static double[] ParseDoubles(string text, string separator)
	{
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		double[] array;
		if (string.IsNullOrEmpty(separator))
		{
			double[] array2 = new double[1];
			array = array2;
			array2[0] = double.Parse(text, NumberStyles.Any, CultureProvider.aqrx().aqrw());
			return array;
		}
		string[] array3 = Regex.Split(text, separator);
		int num = array3.Length;
		if (num == 0)
		{
			return null;
		}
		array = new double[num];
		for (int i = 0; i < num; i++)
		{
			array[i] = double.Parse(array3[i], NumberStyles.Any, CultureProvider.aqrx().aqrw());
		}
		return array;
	}
}
