/*
 * Contract for a collection of attribute values keyed by name, which can also be enumerated as
 * name and value pairs, with add, remove, lookup and count.
 */
using System.Collections.Generic;

internal interface IAttributeMap : IEnumerable<KeyValuePair<string, AttributeValue>>
{
	AttributeValue Add(string name, AttributeValue value);

	void Remove(string name);

	AttributeValue Get(string name);

	bool TryGet(string name, out AttributeValue value);

	int GetCount();

	IEnumerable<AttributeValue> Values();
}
