/*
 * String-keyed, enumerable dictionary of PDF objects, exposing names, values and a parent object.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IResourceDictionary : BorderStyle2, IPdfObject, IDocumentNode, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable
{
	ITextLabel GetNames();

	ResourceValues GetValues();

	IPdfObject GetParent();
}
