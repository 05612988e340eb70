/*
 * Dictionary node mapping string keys to IPdfObject values, enumerable as key-value pairs, with
 * lookup, update, removal and nested path access.
 */
using System.Collections.Generic;

internal interface IDictionaryNode : IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable {
    System.Collections.Generic.ICollection<IPdfObject> GetValues();
    /// <summary>
    /// The KeyCollection return type ties the keys to a Dictionary&lt;string, IPdfObject&gt; held
    /// by the implementer.
    /// </summary>
    System.Collections.Generic.Dictionary<string, IPdfObject>.KeyCollection GetKeys();
    bool IsEmpty();
    ICompositeList GetEnumerator2();
    /// <summary>
    /// Each lookup comes in a string-key form and an INamedValue-key form; the longer forms add a
    /// default value and a resolve flag.
    /// </summary>
    IPdfObject GetItem(string key);
    IPdfObject GetItemByKey(INamedValue key);
    IPdfObject GetItemByKey(INamedValue key, IPdfObject defaultValue, bool resolve);
    IPdfObject GetItem(string key, IPdfObject defaultValue, bool resolve);
    void SetItem(string key, IPdfObject value);
    void SetItemByKey(INamedValue key, IPdfObject value);
    bool Contains(string key);
    bool ContainsByKey(INamedValue key);
    void AddByKey(INamedValue key, IPdfObject value);
    void AddByName(string key, IPdfObject value);
    void Remove(string key);
    void RemoveByKey(INamedValue key);
    /// <summary>
    /// Walks nested entries along a sequence of keys; the enumerable overload accepts any key
    /// sequence, not only an array.
    /// </summary>
    IPdfObject GetPath(string[] path);
    IPdfObject GetPathEnumerable(System.Collections.Generic.IEnumerable<string> path);
    /// <summary>
    /// Returns a list of string lists for one key.
    /// </summary>
    System.Collections.Generic.List<System.Collections.Generic.List<string>> GetPaths(string key);
}
