/*
 * Looks up fonts in a catalog built from the given sources. When fallback is enabled, it defers to
 * the shared SystemFontProvider for fonts the catalog cannot supply. Most getters first probe the
 * catalog through TryFindFont, then call the catalog's own getter or the system provider. With
 * fallback disabled, the catalog's answer is returned even when it is null.
 */
namespace Aspose.Cells;

using System.Collections;

internal sealed class FallbackFontProvider : FontProvider
{
	private FontCatalog2 catalog;

	private bool useFallback;

	/// <summary>
	/// Kept only for the membership test in GetPrivateFonts.
	/// </summary>
	private ArrayList fontSources;

	internal FallbackFontProvider(ContentBase[] sources, bool fallback)
	{
		catalog = new FontCatalog2(sources);
		fontSources = new ArrayList();
		foreach (ContentBase source in sources)
		{
			fontSources.Add(source);
		}
		useFallback = fallback;
	}

	protected override FontCatalog2 GetFontSource()
	{
		return catalog;
	}

	public override FontMetrics TryGetFont(string name, System.Drawing.FontStyle style, bool exact)
	{
		FontMetrics font = TryFindFont(name, style, exact);
		if (font == null && useFallback)
		{
			font = SystemFontProvider.GetInstance().TryGetFont(name, style, exact);
		}
		return font;
	}

	[BoolFlag(false)]
	private FontMetrics TryFindFont(string name, System.Drawing.FontStyle style, bool exact)
	{
		FontMetrics result = null;
		try
		{
			// The name is resolved as an alias before the lookup, and any exception from either
			// call becomes a null result.
			result = GetFontSource().GetFont(GetFontSource().ResolveAlias(name), style, exact);
			return result;
		}
		catch
		{
			result = null;
			return result;
		}
	}

	public override FontMetrics GetFont(string name, System.Drawing.FontStyle style, bool exact)
	{
		if (!useFallback || TryFindFont(name, style, exact) != null)
		{
			// The probe used the alias-resolved name, but GetCachedFont receives the name as the
			// caller passed it.
			return GetFontSource().GetCachedFont(name, style, exact);
		}
		return SystemFontProvider.GetInstance().GetFont(name, style, exact);
	}

	public override MeasuredFont GetFontSized(string name, float size, System.Drawing.FontStyle style)
	{
		if (!useFallback || TryFindFont(name, style, false) != null)
		{
			return GetFontSource().GetSizedFont(name, size, style);
		}
		return SystemFontProvider.GetInstance().GetFontSized(name, size, style);
	}

	public override System.Drawing.Text.PrivateFontCollection GetPrivateFonts(ContentBase source)
	{
		if (!useFallback || fontSources.Contains(source))
		{
			return GetFontSource().LoadPrivateCollection(source);
		}
		return SystemFontProvider.GetInstance().GetPrivateFonts(source);
	}

	public override FontMetrics GetFontBySize(System.Drawing.FontStyle style, int codePoint)
	{
		// A null from the catalog is replaced by the system lookup only when fallback is on.
		FontMetrics font = GetFontSource().FindFontForCodePoint(style, codePoint);
		if (!useFallback || font != null)
		{
			return font;
		}
		return SystemFontProvider.GetInstance().GetFontBySize(style, codePoint);
	}

	public override FontMetrics GetFontByName(System.Drawing.FontStyle style, string text)
	{
		FontMetrics font = GetFontSource().FindFontForText(style, text);
		if (!useFallback || font != null)
		{
			return font;
		}
		return SystemFontProvider.GetInstance().GetFontByName(style, text);
	}

	[BoolFlag(false)]
	public override string GetFamilyName(string name)
	{
		// The probe always uses the regular style and a non-exact match.
		if (!useFallback || TryFindFont(name, System.Drawing.FontStyle.Regular, false) != null)
		{
			return GetFontSource().ResolveAlias(name);
		}
		return SystemFontProvider.GetInstance().GetFamilyName(name);
	}
}
