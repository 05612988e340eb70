/*
 * Reader contract that mixes sequential reads of names, values, keys, paths and sections with
 * per-index size, offset and count queries.
 */
using System.Collections.Generic;

internal interface IConfigReader
{
	string ReadName();
	string ReadValue();
	System.Collections.Generic.List<string> ReadAllKeys();
	string ReadPath();
	ifw ReadSection();
	int GetWidth(int index);
	int GetHeight(int index);
	int GetOffsetX(int index);
	int GetOffsetY(int index);
	int GetStride(int index);
	int GetCount(int index);
	int GetLimit(int index);
	int GetScaled(int index, int scale);
	int[] ReadIndices();
	bool HasValues();
	/// <summary>
	/// Returns a two-level map from int to an int-to-int dictionary.
	/// </summary>
	System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> ReadMappings();
}
