/*
 * Parses one line of semicolon-separated parts into two numbers, a label and a number array,
 * skipping the first space-separated token of each part. For example, "A 1.5; B 2; C name; D 3 4"
 * gives 1.5, 2, "name" and [3, 4].
 */
using System;

using System.Globalization;

internal sealed class MetricsParser
{
	private double firstValue;

	private double[] values;

	private string label;

	private double secondValue;

	public MetricsParser(string line)
	{
		string[] array = SplitParts(line);
		// Fewer than four parts throws, and any parts after the fourth are ignored.
		if (array.Length < 4)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581146423));
		}
		firstValue = ParseSecondToken(array[0]);
		secondValue = ParseSecondToken(array[1]);
		values = ParseValues(array[3]);
		label = GetSecondToken(array[2]);
	}

	private static double ParseSecondToken(string text)
	{
		return ParseDouble(text.Split(' ')[1]);
	}

	private static double[] ParseValues(string text)
	{
		// Every token after the first is parsed, so a part holding only its leading token gives an
		// empty array. Doubled spaces yield empty tokens, which make Parse throw.
		string[] array = text.Split(' ');
		int num = array.Length - 1;
		double[] array2 = new double[num];
		for (int i = 0; i < num; i++)
		{
			array2[i] = ParseDouble(array[i + 1]);
		}
		return array2;
	}

	private static double ParseDouble(string text)
	{
		// The invariant culture keeps '.' as the decimal separator whatever the current culture
		// is.
		return double.Parse(text, CultureInfo.InvariantCulture);
	}

	private static string GetSecondToken(string text)
	{
		return text.Split(' ')[1];
	}

	private static string[] SplitParts(string text)
	{
		string[] array = text.Split(';');
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = array[i].Trim(' ');
		}
		return array;
	}

	public double GetFirstValue()
	{
		return firstValue;
	}

	public double[] GetValues()
	{
		return values;
	}

	public string GetLabel()
	{
		return label;
	}

	public double GetSecondValue()
	{
		return secondValue;
	}
}
