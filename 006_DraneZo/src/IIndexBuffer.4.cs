/// <summary>
/// Reads and replaces a whole int array of indices at once.
/// </summary>
internal interface IIndexBuffer
{
	int[] GetIndices();

	void SetIndices(int[] indices);
}
