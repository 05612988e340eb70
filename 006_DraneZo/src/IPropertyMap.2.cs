/*
 * String-keyed map of dsl values with set, remove, get, try-get, a count and enumeration of
 * values.
 */
using System.Collections.Generic;

internal interface IPropertyMap : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, dsl>>, System.Collections.IEnumerable {
    dsl Set(string key, dsl value);
    void Remove(string key);
    dsl Get(string key);
    bool TryGet(string key, out dsl value);
    int GetCount();
    IEnumerable<dsl> GetValues();
}
