/// <summary>
/// Holds an int array of indices that callers can read or replace.
/// </summary>
internal interface IIndexBuffer
{
    int[] GetIndices();
    void SetIndices(int[] indices);
}
