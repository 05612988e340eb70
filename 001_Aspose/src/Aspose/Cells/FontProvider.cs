/*
 * Abstract font lookup whose subclasses supply a bnk source through GetFontSource, and every
 * lookup forwards to that source. CanRender combines an exception-free lookup with a per-character
 * check against the font's table.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;

namespace Aspose.Cells;

internal abstract class FontProvider
{
	protected abstract bnk GetFontSource();

	protected FontProvider()
	{
	}

	public virtual PrivateFontCollection GetPrivateFonts(ContentBase content)
	{
		return GetFontSource().aapj(content);
	}

	[BoolFlag(false)]
	public virtual FontMetrics TryGetFont(string fontName, FontStyle style, bool exactMatch)
	{
		FontMetrics result = null;
		try
		{
			// The name is first resolved by aapk and then looked up. Any exception from either
			// step yields null instead of propagating.
			result = GetFontSource().aapj(GetFontSource().aapk(fontName), style, exactMatch);
		}
		catch
		{
			result = null;
		}
		return result;
	}

	[BoolFlag(true)]
	public virtual FontMetrics GetFont(string fontName, FontStyle style, bool exactMatch)
	{
		return GetFontSource().aapl(fontName, style, exactMatch);
	}

	[BoolFlag(true)]
	public virtual MeasuredFont GetFontSized(string fontName, float size, FontStyle style)
	{
		return GetFontSource().aapj(fontName, size, style);
	}

	[BoolFlag(true)]
	public bool CanRender(string fontName, FontStyle style, string text)
	{
		return CanRender(fontName, style, text, false);
	}

	[BoolFlag(true)]
	public bool CanRender(string fontName, FontStyle style, string text, bool checkBold)
	{
		// Uses the non-exact, exception-free lookup, so a missing font or a failing source gives
		// false rather than throwing.
		FontMetrics fontMetrics = TryGetFont(fontName, style, false);
		if (fontMetrics == null)
		{
			return false;
		}
		// With checkBold set, a bold request fails when the style flags of the font found do not
		// include Bold.
		if (checkBold && (style & FontStyle.Bold) != 0 && (fontMetrics.GetStyleFlags() & FontStyle.Bold) == 0)
		{
			return false;
		}
		// Line breaks are skipped. Empty text returns true once the font is found, and any
		// character the font table lacks returns false.
		foreach (CharInfo item in CharUtility.asbg().asbg(text))
		{
			int code = item.ahtw;
			switch (code)
			{
			case '\n':
			case '\r':
				continue;
			}
			if (!fontMetrics.GetFontTable().ajnp(code))
			{
				return false;
			}
		}
		return true;
	}

	[BoolFlag(true)]
	public virtual FontMetrics GetFontBySize(FontStyle style, int size)
	{
		return GetFontSource().aapj(style, size);
	}

	[BoolFlag(true)]
	public virtual FontMetrics GetFontByName(FontStyle style, string fontName)
	{
		return GetFontSource().aapj(style, fontName);
	}

	[BoolFlag(false)]
	public virtual string GetFamilyName(string fontName)
	{
		return GetFontSource().aapk(fontName);
	}

	public virtual List<FontMetrics> GetInstalledFonts()
	{
		return GetFontSource().aapl();
	}
}
