/*
 * Keyed, enumerable map of string names to stream objects that is itself a stream object, with
 * key, emptiness, read-only, first-node and last-node access.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IKeyedCollection : INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
	INamedValue GetKeys();
	IStreamObject GetValue();
	IFlagValue GetFirstNode();
	IFlagValue GetLastNode();
	bool IsEmpty();
	bool IsReadOnly();
	IImageProcessor GetMetadata();
}
