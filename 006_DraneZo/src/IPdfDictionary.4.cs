/// <summary>
/// Keyed PDF dictionary contract that is itself an IPage and enumerates string-to-IPage pairs. Get,
/// Set, Add, Remove and ContainsKey each take either a string or an ILabeledText key, and two Get
/// overloads add a default value and a resolve flag. GetKeys returns Dictionary&lt;string,
/// IPage&gt;.KeyCollection, which can only come from a Dictionary&lt;string, IPage&gt;, so an
/// implementation needs one. Values can also be reached along a path of keys, and FindPaths returns
/// key paths, as lists of strings, for a given key.
/// </summary>
internal interface IPdfDictionary : IPage, IContentNode2, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPage>>
{
	System.Collections.Generic.ICollection<IPage> GetValues();
	System.Collections.Generic.Dictionary<string, IPage>.KeyCollection GetKeys();
	bool IsEmpty();
	IDictionaryResource GetResource();
	IPage Get(string key);
	IPage Get(ILabeledText key);
	IPage Get(ILabeledText key, IPage defaultValue, bool resolve);
	IPage Get(string key, IPage defaultValue, bool resolve);
	void Set(string key, IPage value);
	void Set(ILabeledText key, IPage value);
	bool ContainsKey(string key);
	bool ContainsKey(ILabeledText key);
	void Add(ILabeledText key, IPage value);
	void Add(string key, IPage value);
	void Remove(string key);
	void Remove(ILabeledText key);
	IPage GetByPath(string[] path);
	IPage GetByPath(System.Collections.Generic.IEnumerable<string> path);
	System.Collections.Generic.List<System.Collections.Generic.List<string>> FindPaths(string key);
}
