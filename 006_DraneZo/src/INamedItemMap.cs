/// <summary>
/// String-keyed map of NamedItemValue entries that can be enumerated as key-value pairs. It sets,
/// gets, tries to get and removes entries, reports a count and enumerates values; Set also returns
/// a NamedItemValue.
/// </summary>
internal interface INamedItemMap : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, NamedItemValue>>, System.Collections.IEnumerable

{
	NamedItemValue Set(string name, NamedItemValue value);

	void Remove(string name);

	NamedItemValue Get(string name);

	bool TryGet(string name, out NamedItemValue value);

	int GetCount();

	System.Collections.Generic.IEnumerable<NamedItemValue> GetValues();

}
