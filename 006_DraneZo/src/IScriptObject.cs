/*
 * Script object contract, enumerable as string-keyed IDocumentNode3 pairs, with accessors for
 * prototype, keys, values, length, count, descriptor, iterator and tag.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IScriptObject : IPdfDictionary, IDocumentNode3, IChildCollection, IEnumerable<KeyValuePair<string, IDocumentNode3>>, IEnumerable
{
    INamedText GetPrototype();

    IKeyList GetKeys();

    INumericValue GetLength();

    IPropertyDescriptor GetDescriptor();

    IScriptIterator GetIterator();

    IValueList GetValues();

    INumericValue GetCount();

    IToggleable3 GetTag();
}
