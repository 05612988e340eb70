/*
 * Style attribute map that is also a PdfDictionary, a style context and a document node. It
 * enumerates as pairs of name and IStyleContext2, has getters for box and display properties, and
 * removes attributes by name.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IAttributeMap2 : PdfDictionary, IStyleContext2, IDocumentNode, IEnumerable<KeyValuePair<string, IStyleContext2>>, IEnumerable
{
	INodeElement GetBorder();

	INodeElement GetMargin();

	INodeElement GetPadding();

	INodeElement GetColor();

	INodeElement GetBackground();

	INodeElement GetWidth();

	INodeElement GetHeight();

	INodeElement GetAlign();

	INodeElement GetDisplay();

	INodeElement GetVisibility();

	void RemoveAttribute(string name);
}
