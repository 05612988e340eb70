/*
 * CSS style resolver contract, also a resource factory, with a title, priority and type reference.
 * It computes, merges and parses style declarations for elements, pseudo-elements and documents.
 * It also supplies initial property values and font-face rules, maps symbol keys to styles, and
 * normalizes value strings.
 */
using System.Collections.Generic;

internal interface IStyleResolver : IResourceFactory
{
	string GetTitle();

	int GetPriority();

	TypeReference GetTypeReference();

	CssStyleDeclaration GetPseudoElementStyle(ElementRef element, PseudoElementKind kind);

	CssStyleDeclaration MergeStyles(CssStyleDeclaration first, CssStyleDeclaration second);

	CssStyleDeclaration ParseStyle(HtmlDocument document, string text);

	CssStyleDeclaration GetComputedStyle(ElementRef element);

	CssValue GetInitialValue(PropertyName property);

	List<ICssFontFaceRule> GetFontFaceRules(IStyleSheetHost host);

	Dictionary<SymbolKey, CssStyleDeclaration> GetStylesBySymbol(HtmlDocument document);

	bool HasSymbol(SymbolKey key);

	ICssStyleDeclaration ParseDeclaration(string text, ElementRef element);

	ICssStyleDeclaration GetDeclaration(ElementRef element, string property);

	string NormalizeValue(string value);
}
