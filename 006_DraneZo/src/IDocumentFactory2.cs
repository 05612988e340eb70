/*
 * Contract for a style source that creates, merges and looks up CSS style declarations for
 * elements and namespace scopes, gives font-face rules and keyed maps of declarations, and binds
 * style text to elements.
 */
using System;
using System.Collections.Generic;

internal interface IDocumentFactory2 : IStyleSource
{
	string GetName();

	int GetCount();

	StyleRoot GetRoot();

	CssStyleDeclaration Create(DomElement element, TextRangeKind kind);

	CssStyleDeclaration Merge(CssStyleDeclaration first, CssStyleDeclaration second);

	CssStyleDeclaration CreateNamed(NamespaceScope scope, string name);

	CssStyleDeclaration CreateFor(DomElement element);

	ColorValue Select(PropertyName property);

	List<ICSSFontFaceRule> GetItems(IDocumentStyles styles);

	Dictionary<StyleKey, CssStyleDeclaration> GetMap(NamespaceScope scope);

	/// <summary>
	/// Each key pairs two integers with a string in a single tuple.
	/// </summary>
	Dictionary<Tuple<int, int, string>, CssStyleDeclaration> GetTupleMap(NamespaceScope scope);

	CssStyleDeclaration Find(NamespaceScope scope, string name, StyleKey key);

	CssStyleDeclaration FindAt(NamespaceScope scope, int index);

	bool Contains(StyleKey key);

	bool IsEmpty();

	/// <summary>
	/// Bind and BindTo take the same two inputs in opposite order.
	/// </summary>
	ICSSStyleDeclaration Bind(string text, DomElement element);

	ICSSStyleDeclaration BindTo(DomElement element, string text);

	string Escape(string text);
}
