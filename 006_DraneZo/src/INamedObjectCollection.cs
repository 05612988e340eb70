/// <summary>
/// String-keyed dictionary of IDocumentObject values that is itself an IDocumentObject node. Get,
/// Add, Set, Remove and ContainsKey each come in a string form and an ITextBlock form; the
/// three-argument Get also takes an extra object and a bool. GetByPath takes a sequence of keys, as
/// an array or an enumerable, and SplitPath turns one string into a list of key lists. Alongside
/// the KeyValuePair enumeration, a separate GetEnumerator returns an IBranchNode.
/// </summary>
internal interface INamedObjectCollection : IDocumentObject, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentObject>>, System.Collections.IEnumerable {
	// Метаданные: Методы
	System.Collections.Generic.ICollection<IDocumentObject> GetValues();
	System.Collections.Generic.Dictionary<string, IDocumentObject>.KeyCollection GetKeys();
	bool IsReadOnly();
	IBranchNode GetEnumerator();
	IDocumentObject Get(string p0);
	IDocumentObject Get(ITextBlock p0);
	IDocumentObject Get(ITextBlock p0, IDocumentObject p1, bool p2);
	IDocumentObject Get(string p0, IDocumentObject p1, bool p2);
	void Add(string p0, IDocumentObject p1);
	void Add(ITextBlock p0, IDocumentObject p1);
	bool ContainsKey(string p0);
	bool ContainsKey(ITextBlock p0);
	void Set(ITextBlock p0, IDocumentObject p1);
	void Set(string p0, IDocumentObject p1);
	void Remove(string p0);
	void Remove(ITextBlock p0);
	IDocumentObject GetByPath(string[] p0);
	IDocumentObject GetByPath(System.Collections.Generic.IEnumerable<string> p0);
	System.Collections.Generic.List<System.Collections.Generic.List<string>> SplitPath(string p0);
}
