/*
 * String-keyed collection of exs values. It supports add-or-update, removal, lookup, try-lookup,
 * counting, and enumeration of pairs or values.
 */
using System.Collections.Generic;

internal interface IKeyedCollection : IEnumerable<System.Collections.Generic.KeyValuePair<string,exs>> {
    exs AddOrUpdate(string key, exs value);
    void Remove(string key);
    exs Get(string s);
    bool TryGetValue(string key, out exs output);
    int Count();
    IEnumerable<exs> Values();
}
