/*
 * Produces PdfElement-derived results, either through Create or CreateDefault, or by combining two
 * glyph sets with a page type string.
 */
using DraneZo.Text;
using DraneZo;
using System.Collections.Generic;

internal interface IBuilderFactory2<T0>
where T0 : PdfElement
{
	/// <summary>
	/// The three Combine overloads differ only in how both glyph sets are passed.
	/// </summary>
	T0 Combine(GlyphInfo[] glyphIds, GlyphInfo[] characters, string pageType);
	T0 Combine(uint[] glyphIds, uint[] characters, string pageType);
	T0 Combine(IDictionary<uint, GlyphInfo> glyphIds, IDictionary<uint, GlyphInfo> characters, string pageType);
	T0 Create();
	T0 CreateDefault();
}
