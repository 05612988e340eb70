/*
 * Table reader loaded from a Stream with one or two bool options. It is then queried by char code,
 * int-keyed table, string entries, object entries, an emptiness check and an int-and-string
 * lookup.
 */
using System.Collections.Generic;
using System.IO;

internal interface ITableReader
{
	int GetCode(char p0);

	void Load(Stream p0, bool p1);

	void LoadWithOptions(Stream p0, bool p1, bool p2);

	IDictionary<int, ITransformable> GetTable();

	IEnumerable<KeyValuePair<int, string>> GetEntries();

	bool IsEmpty();

	IEnumerable<KeyValuePair<int, object>> GetObjects();

	int Lookup(int p0, string p1);
}
