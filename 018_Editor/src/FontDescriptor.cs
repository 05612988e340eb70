/*
 * Holds font settings as plain strings plus an optional list of fallback font names, all set and
 * read through paired accessors with no checks. The two fallback checks look through that list for
 * one resolved font name each, ignoring case. Each property stays null until its setter is called.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Describes a font by its name, family, fallback fonts and CSS font attributes.
/// </summary>
internal sealed class FontDescriptor
{
	private string fontName;
	private string fontFamily;
	/// <summary>
	/// May stay null; both fallback checks treat null as having no fallback fonts.
	/// </summary>
	private IList<string> fallbackFonts;
	private string fontStyle;
	private string fontWeight;
	private string fontVariant;
	private string fontStretch;
	private string fontSize;

	public FontDescriptor()
	{
	}

	internal string GetFontName()
	{
		return fontName;
	}

	internal void SetFontName(string value)
	{
		fontName = value;
	}

	internal string GetFontFamily()
	{
		return fontFamily;
	}

	internal void SetFontFamily(string value)
	{
		fontFamily = value;
	}

	internal IList<string> GetFallbackFonts()
	{
		return fallbackFonts;
	}

	internal void SetFallbackFonts(IList<string> value)
	{
		fallbackFonts = value;
	}

	internal string GetFontStyle()
	{
		return fontStyle;
	}

	internal void SetFontStyle(string value)
	{
		fontStyle = value;
	}

	internal string GetFontWeight()
	{
		return fontWeight;
	}

	internal void SetFontWeight(string value)
	{
		fontWeight = value;
	}

	internal string GetFontVariant()
	{
		return fontVariant;
	}

	internal void SetFontVariant(string value)
	{
		fontVariant = value;
	}

	internal string GetFontStretch()
	{
		return fontStretch;
	}

	internal void SetFontStretch(string value)
	{
		fontStretch = value;
	}

	internal string GetFontSize()
	{
		return fontSize;
	}

	internal void SetFontSize(string value)
	{
		fontSize = value;
	}

	/// <summary>
	/// True when any fallback entry equals the resolved name under an invariant, case-insensitive
	/// comparison. Entries must not be null, since Equals is called on each one.
	/// </summary>
	internal bool HasFontFallbackA()
	{
		if (GetFallbackFonts() == null)
		{
			return false;
		}

		foreach (string fallback in GetFallbackFonts())
		{
			if (fallback.Equals(StringResolver.GetString(-1069087479), StringComparison.InvariantCultureIgnoreCase))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Same scan as HasFontFallbackA, against a different resolved name.
	/// </summary>
	internal bool HasFontFallbackB()
	{
		if (GetFallbackFonts() == null)
		{
			return false;
		}

		foreach (string fallback in GetFallbackFonts())
		{
			if (fallback.Equals(StringResolver.GetString(-1069087481), StringComparison.InvariantCultureIgnoreCase))
			{
				return true;
			}
		}

		return false;
	}
}
