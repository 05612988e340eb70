/*
 * A named node collection that is also a PdfObject enumerable as string-keyed pairs. It returns
 * field nodes for rules, selectors, fonts, media, pages and other sections, and removes items by
 * string key.
 */
using System.Collections.Generic;

internal interface IStyleSheet2 : INamedNodeCollection, PdfObject, INodeContainer, IEnumerable<KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
	IFieldNode GetRules();

	IFieldNode GetSelectors();

	IFieldNode GetFonts();

	IFieldNode GetColors();

	IFieldNode GetMedia();

	IFieldNode GetImports();

	IFieldNode GetPages();

	IFieldNode GetKeyframes();

	IFieldNode GetNamespaces();

	IFieldNode GetBindings();

	void RemoveItem(string p0);
}
