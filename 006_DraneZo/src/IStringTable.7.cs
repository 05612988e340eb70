/// <summary>
/// Contract that maps between uint indices and strings, with length queries and length-bounded
/// lookups in both directions.
/// </summary>
internal interface IStringTable
{
	int GetLengthOf(uint index);

	string GetString(uint index, int length);

	string GetString(uint index);

	uint GetIndexOf(string value, int length);

	int GetLength(string value);

	uint GetIndex(string value);
}
