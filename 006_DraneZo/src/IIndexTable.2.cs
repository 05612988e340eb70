/// <summary>
/// Get and set pair for an int array of indices.
/// </summary>
internal interface IIndexTable
{
	int[] GetIndices();

	void SetIndices(int[] indices);
}
