/*
 * Dictionary-like PDF object that enumerates string keys with PdfObject values. It can also reach
 * its owner, parent, root, document, text value and bounds.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IDocumentCollection : IPropertyMap, PdfObject, PdfContext, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
	ITextValue GetTextValue();

	IDocumentNode2 GetOwner();

	IDocumentCollection GetParent();

	IDocumentCollection GetRoot();

	IDocumentNode GetDocument();

	BoundedItem GetBounds();
}
