/*
 * A PDF object that maps string keys to PDF objects and can be enumerated as key/value pairs. Get,
 * Add, Set, Remove and Contains each accept either a plain string or an INamedValue2 key. The
 * longer Get overloads add a default value and a resolve flag. Select follows a path of keys,
 * given as an array or as any enumerable. GetPaths returns lists of key paths for one key.
 */
using System.Collections.Generic;

internal interface ISymbolMap : IPdfObject, INodeInfo, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>>
{
    ICollection<IPdfObject> GetValues();
    Dictionary<string, IPdfObject>.KeyCollection GetKeys();
    bool IsEmpty();
    INamedValues GetInfo();
    IPdfObject Get(string key);
    IPdfObject Get(INamedValue2 key);
    IPdfObject Get(INamedValue2 key, IPdfObject defaultValue, bool resolve);
    IPdfObject Get(string key, IPdfObject defaultValue, bool resolve);
    void Add(string key, IPdfObject value);
    void Add(INamedValue2 key, IPdfObject value);
    bool Contains(string key);
    bool Contains(INamedValue2 key);
    void Set(INamedValue2 key, IPdfObject value);
    void Set(string key, IPdfObject value);
    void Remove(string key);
    void Remove(INamedValue2 key);
    IPdfObject Select(string[] path);
    IPdfObject Select(IEnumerable<string> path);
    List<List<string>> GetPaths(string key);
}
