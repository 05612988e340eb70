/*
 * Contract that merges fonts from a source into a target, either per node or per FontPair, and
 * exposes the resulting Font-to-Font map.
 */
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using DraneZo.Text;

internal interface IFontMapper
{
	void Merge(IDocumentNode2 target, IDocumentNode2 source, IObjectNode node);

	void Merge(FontPair target, FontPair source);

	Dictionary<Font, Font> GetFontMap();
}
