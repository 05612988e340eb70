/*
 * Named store of IGraphicsContext values. Set stores a value by name, and several lookups read by
 * name, with optional LookupOptions, or by FormKey. GetEntries exposes everything grouped in a
 * MultiMap.
 */
using System.Collections.Generic;

internal interface IFormStore
{
    MultiMap<string, List<KeyValuePair<string, string>>> GetEntries();

    void Set(string name, IGraphicsContext value);

    bool Contains(string name, LookupOptions options);

    bool Contains(string name);

    IGraphicsContext Get(string name, LookupOptions options);

    IGraphicsContext Get(string name);

    IGraphicsContext Find(string name);

    IGraphicsContext Lookup(string name);

    IGraphicsContext Resolve(FormKey key);

    IDocumentNode2 Load(string name);
}
