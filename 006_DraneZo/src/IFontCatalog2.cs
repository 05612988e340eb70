/*
 * Font catalog contract that extends IResourceFactory. It reports the font name, glyph count,
 * metrics and fixed pitch. It finds CssStyleDeclaration entries by character and boundary, by
 * name, by kind, by index or by element, combines two of them, and returns lists or maps built
 * from a DomDocument or a style sheet host.
 */
using System;
using System.Collections.Generic;

internal interface IFontCatalog2 : IResourceFactory

{

	public abstract string GetFontName();

	public abstract int GetGlyphCount();

	public abstract CounterCollection GetMetrics();

	public abstract CssStyleDeclaration GetGlyphByChar(Element6 element, TextBoundary boundary);

	/// <summary>
	/// Takes two declarations and returns one CssStyleDeclaration.
	/// </summary>
	public abstract CssStyleDeclaration Combine(CssStyleDeclaration first, CssStyleDeclaration second);

	public abstract CssStyleDeclaration GetGlyphByName(DomDocument document, string name);

	public abstract CssStyleDeclaration GetGlyphForElement(Element6 element);

	public abstract CssValue3 GetKerning(ValueKind2 kind);

	public abstract List<ItemRecord> GetGlyphList(IStyleSheetHost host);

	/// <summary>
	/// Keyed by Kind, so each kind maps to at most one declaration.
	/// </summary>
	public abstract Dictionary<Kind, CssStyleDeclaration> GetGlyphKindMap(DomDocument document);

	/// <summary>
	/// Tuple keys compare by component value, so two tuples made from equal ints and an equal
	/// string find the same entry.
	/// </summary>
	public abstract Dictionary<Tuple<int, int, string>, CssStyleDeclaration> GetGlyphTupleMap(DomDocument document);

	public abstract CssStyleDeclaration GetGlyphByNameAndKind(DomDocument document, string name, Kind kind);

	public abstract CssStyleDeclaration GetGlyphAt(DomDocument document, int index);

	public abstract bool HasKind(Kind kind);

	public abstract bool IsFixedPitch();

	public abstract ICssStyleDeclaration GetPathByName(string name, Element6 element);

	public abstract ICssStyleDeclaration GetPathById(Element6 element, string id);

	/// <summary>
	/// Takes a name and returns its normalized string form.
	/// </summary>
	public abstract string NormalizeName(string name);
}
