/*
 * String-keyed map of dlo values with add, remove, get, try-get, count and values, and it
 * enumerates as key-value pairs.
 */
using System.Collections.Generic;

internal interface PropertyMap : IEnumerable<KeyValuePair<string, dlo>>, System.Collections.IEnumerable
{
	dlo Add(string p0, dlo p1);

	void Remove(string p0);

	dlo Get(string p0);

	bool TryGet(string p0, out dlo p1);

	int Count();

	IEnumerable<dlo> Values();
}
