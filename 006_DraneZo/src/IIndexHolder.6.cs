/// <summary>
/// Holds an int array of indices that can be read and replaced.
/// </summary>
internal interface IIndexHolder
{
    int[] GetIndices();
    void SetIndices(int[] indices);
}
