/*
 * Holds an identifier and a text of four-digit hexadecimal values, built from the two parts
 * directly or from one string split on ';'. ParseValues converts the text to ints on first use and
 * caches the array; FirstValue and ToString use it.
 */
using System;
using System.Globalization;

internal sealed class LineRecord
{
	private string identifier;

	private string valuesText;

	private int[] values;

	public LineRecord(string fromData)
	{
		// Anything other than exactly one ';' throws ArgumentException.
		string[] array = fromData.Split(';');
		if (array.Length != 2)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581129849));
		}
		SetIdentifier(array[0]);
		SetValuesText(array[1].Replace(StringDecoder2.GetString(1580706615), string.Empty));
	}

	public LineRecord(string charSetName, string codeRange)
	{
		SetIdentifier(charSetName);
		SetValuesText(codeRange);
	}

	public int[] ParseValues()
	{
		if (values == null)
		{
			// A trailing remainder shorter than four digits is ignored: "0041004" yields one
			// value, 0x41, and an empty text yields an empty array.
			int num = GetValuesText().Length / 4;
			values = new int[num];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = int.Parse(GetValuesText().Substring(i * 4, 4), NumberStyles.HexNumber);
			}
		}
		return values;
	}

	public int FirstValue()
	{
		return ParseValues()[0];
	}

	public string GetIdentifier()
	{
		return identifier;
	}

	private void SetIdentifier(string charSetName)
	{
		identifier = charSetName;
	}

	private string GetValuesText()
	{
		return valuesText;
	}

	private void SetValuesText(string valuesListStr)
	{
		valuesText = valuesListStr;
	}

	public override string ToString()
	{
		return GetIdentifier() + StringDecoder2.GetString(1580697006) + GetValuesText() + StringDecoder2.GetString(1580704169) + ((char)FirstValue()).ToString() + StringDecoder2.GetString(1580704161);
	}
}
