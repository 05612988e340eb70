/*
 * String-keyed dictionary of djd values whose Add returns a djd and whose TryGet reports presence
 * as a bool.
 */
using System.Collections.Generic;

internal interface IValueDictionary : IEnumerable<KeyValuePair<string, djd>>, System.Collections.IEnumerable
{
	djd Add(string key, djd value);

	void Remove(string key);

	djd Get(string key);

	bool TryGet(string key, out djd value);

	int Count();

	IEnumerable<djd> Values();
}
