/*
 * Treats a PDF dictionary as an attribute map, enumerable as string-keyed IPdfObject pairs, with
 * accessors for entries, keys and settings.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IPdfDictionary : IAttributeMap3, IPdfObject, IKeyedSource, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable
{
    INamedNode GetEntries();

    IDocumentElement GetKeys3();

    ISettingsStore GetSettings();
}
