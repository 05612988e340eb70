/*
 * Contract for remapping fonts between page elements or between font files, and for exposing a
 * Font-to-Font dictionary.
 */
using System.Collections.Generic;
using DraneZo.Text;

internal interface IFontMapper2
{
	void RemapFonts(IPageElement source, IPageElement target, IDocumentNode node);

	void RemapFontPair(FontFileInfo source, FontFileInfo target);

	Dictionary<Font, Font> GetFontMap();
}
