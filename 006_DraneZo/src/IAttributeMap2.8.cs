/*
 * Combines several map and object interfaces with enumeration of string-keyed object pairs, and
 * adds accessors for a name, root, key sets, entries, and read-only and modified state.
 */
using System.Collections;
using System.Collections.Generic;

interface IAttributeMap2 : IAttributeMap3, IPdfObject, IKeyedSource, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable {
    INamedNode GetName();

    IPdfObject GetRoot();

    IToggleable GetKeys();

    IToggleable GetKeys2();

    bool IsReadOnly();

    bool IsModified();

    IGraphicsContext GetEntries();
}
