/*
 * String-keyed map of uzz values with add-or-update, removal, lookup, count and value enumeration.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IPropertyMap2 : IEnumerable<KeyValuePair<string, uzz>>, IEnumerable
{
	uzz AddOrUpdate(string key, uzz value);

	void RemoveKey(string key);

	uzz Get(string key);

	bool TryGetValue(string key, out uzz value);

	int GetCount();

	IEnumerable<uzz> GetValues();
}
