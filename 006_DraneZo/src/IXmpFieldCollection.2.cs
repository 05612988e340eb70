/*
 * XMP metadata collection that is itself metadata and enumerates IXmpMetadata. It offers a
 * read-only Field indexer by name, lists XmpField entries and removes fields by name.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IXmpFieldCollection : IXmpMetadata, IXmlNodeHolder, IIndexedSequence, System.Collections.Generic.IEnumerable<IXmpMetadata>, System.Collections.IEnumerable {
    [System.Runtime.CompilerServices.IndexerName("Field")]
    IXmpMetadata this[string name] {
        get;
    }
    DraneZo.XmpField[] GetFields2();
    void RemoveField(string name);
}
