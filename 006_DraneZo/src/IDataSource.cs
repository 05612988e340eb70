/*
 * Named, titled source offering a string list, several int-to-int computations, a two-int ratio,
 * an index array, aym bounds, a validity check and a two-level int lookup table.
 */
using System.Collections.Generic;

internal interface IDataSource
{
	string GetName();

	string GetTitle();

	string GetDescription();

	List<string> GetNames();

	int ComputeChecksum(int value);

	int ComputeHash(int value);

	int ComputeWidth(int value);

	int ComputeSize(int value);

	int ComputeOffset(int value);

	int ComputeIndex(int value);

	int ComputeHeight(int value);

	int ComputeRatio(int first, int second);

	int[] GetIndexes();

	aym GetBounds();

	bool IsValid();

	Dictionary<int, Dictionary<int, int>> GetTable();
}
