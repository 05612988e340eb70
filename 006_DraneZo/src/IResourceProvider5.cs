/*
 * Provides images, font resources and palettes for an Element4, plus a font catalog and a default
 * palette, and accepts pattern matchers through Add.
 */
using DraneZo;


#pragma warning disable 1591

internal interface IResourceProvider5
{
	void Add(IPatternMatcher matcher);
	IScopeBase GetImage(Element4 element);
	IScopeBase GetFontResource(Element4 element);
	FontOptions.Bitmap2 GetFontCatalog();
	IBrushHolder GetPalette();
	IBrushHolder GetPaletteFor(Element4 element);
}
#pragma warning restore 1591
