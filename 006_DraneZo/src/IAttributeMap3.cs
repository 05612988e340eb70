/*
 * Contract for a string-keyed map of IPdfObject values that is itself an IPdfObject and enumerates
 * as key/value pairs. Get, GetOrCreate, Set, Contains, Add and Remove each accept either a string
 * or an INamedNode key. GetKeys returns a Dictionary key collection, which can only come from a
 * Dictionary<string, IPdfObject>, so implementations are bound to that storage.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IAttributeMap3 : IPdfObject, IKeyedSource, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable
{
	ICollection<IPdfObject> GetValues();

	Dictionary<string, IPdfObject>.KeyCollection GetKeys();

	bool IsEmpty();

	IPropertyCollection GetAttributeNames();

	IPdfObject Get(string key);

	IPdfObject Get(INamedNode key);

	IPdfObject GetOrCreate(INamedNode key, IPdfObject defaultValue, bool create);

	IPdfObject GetOrCreate(string key, IPdfObject defaultValue, bool create);

	void Set(string key, IPdfObject value);

	void Set(INamedNode key, IPdfObject value);

	bool Contains(string key);

	bool Contains(INamedNode key);

	void Add(INamedNode key, IPdfObject value);

	void Add(string key, IPdfObject value);

	void Remove(string key);

	void Remove(INamedNode key);

	IPdfObject Combine(string[] keys);

	IPdfObject Combine(IEnumerable<string> keys);

	List<List<string>> GetRows(string key);
}
