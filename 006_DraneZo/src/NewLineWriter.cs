/*
 * Holds a settable line terminator that starts as Environment.NewLine, and reports
 * Resources2.Culture as the format culture.
 */
using System;

using System.Globalization;

internal sealed class NewLineWriter : BuilderBase, ILocaleSettings
{
	private string newLine;

	public NewLineWriter()
	{
		SetNewLine(Environment.NewLine);
	}

	public string GetNewLine()
	{
		return newLine;
	}

	public void SetNewLine(string value)
	{
		newLine = value;
	}

	public CultureInfo GetFormatCulture()
	{
		return Resources2.Culture;
	}
}
