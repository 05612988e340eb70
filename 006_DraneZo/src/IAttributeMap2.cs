/*
 * String-keyed map of NamedEntity values that can also be enumerated as key-value pairs. Set
 * returns a NamedEntity, and TryGetValue reports whether the name is present through its bool
 * result.
 */
using System.Collections.Generic;

internal interface IAttributeMap2 : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, NamedEntity>>, System.Collections.IEnumerable
{
    NamedEntity Set(string name, NamedEntity value);

    void Remove(string name);

    NamedEntity Get(string name);

    bool TryGetValue(string name, out NamedEntity value);

    int Count();

    System.Collections.Generic.IEnumerable<NamedEntity> Values();
}
