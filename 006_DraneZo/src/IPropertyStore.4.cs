/*
 * Style resolver contract, identified by a key, a version and a ymf schema, that returns CSS
 * declarations per element and pseudo-element, merges two declarations, looks them up by name and
 * exposes per-document maps keyed by cki.
 */
using System.Collections.Generic;

internal interface IPropertyStore : IResolver
{
	string GetKey();

	int GetVersion();

	ymf GetSchema();

	CssStyleDeclaration GetValueWithStyle(Element3 element, PseudoElement pseudoElement);

	CssStyleDeclaration MergeValues(CssStyleDeclaration first, CssStyleDeclaration second);

	CssStyleDeclaration GetValueByName(Document3 document, string name);

	CssStyleDeclaration GetValue(Element3 element);

	CssValue GetEncoder(NameToken name);

	List<IPathTarget> GetChildren(ICssDocument document);

	Dictionary<cki, CssStyleDeclaration> GetValueMap(Document3 document);

	bool ContainsKey(cki key);

	/// <summary>
	/// GetReference and GetReferenceFor take the same two inputs in opposite order, so check
	/// argument order when calling either.
	/// </summary>
	ICssStyleDeclaration GetReference(string name, Element3 element);

	ICssStyleDeclaration GetReferenceFor(Element3 element, string name);

	string ResolveName(string name);
}
