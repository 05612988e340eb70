/*
 * An exception that keeps two fwk values alongside its message and inner exception. The
 * constructor sets them once through private setters, and ToString combines both with the message
 * using a format string from the table.
 */
using System;

internal class FontConversionException : Exception
{
	private fwk sourceFont;

	private fwk targetFont;

	public FontConversionException(fwk parseState, fwk fontState, string text, Exception inner)
		: base(text, inner)
	{
		SetSourceFont(parseState);
		SetTargetFont(fontState);
	}

	internal fwk GetSourceFont()
	{
		return sourceFont;
	}

	private void SetSourceFont(fwk value)
	{
		sourceFont = value;
	}

	internal fwk GetTargetFont()
	{
		return targetFont;
	}

	private void SetTargetFont(fwk value)
	{
		targetFont = value;
	}

	public override string ToString()
	{
		return string.Format(StringTable2.ezih(935796008), GetSourceFont(), GetTargetFont(), base.Message);
	}
}
