/*
 * Root property node that gives typed access to the document's body, head and properties.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IDocumentRoot : IPropertyDictionary, IDomNode, IPropertyNode, IEnumerable<KeyValuePair<string, IDomNode>>, IEnumerable
{
	ITextValue2 GetBody();

	IPropertyMap GetHead();

	IDocumentProperties GetProperties();
}
