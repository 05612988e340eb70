/// <summary>
/// A record source that also returns its indices as an int array.
/// </summary>
internal interface IIndexList : RecordSource
{
    int[] GetIndices();
}
