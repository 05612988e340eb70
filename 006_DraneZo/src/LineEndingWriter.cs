/*
 * Holds a changeable line-ending string that starts as Environment.NewLine, and returns one fixed
 * culture.
 */
using System;
using System.Globalization;

#pragma warning disable 108
internal sealed class LineEndingWriter : Base, ICultureSource
{
	private string _newLine;

	public LineEndingWriter()
	{
		NewLine(global::System.Environment.NewLine);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string NewLine()
	{
		return _newLine;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void NewLine(string value)
	{
		_newLine = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public CultureInfo Culture()
	{
		// The same Cultures.akhv is returned on every call; nothing here changes it.
		return Cultures.akhv;
	}
}

#pragma warning restore 108
