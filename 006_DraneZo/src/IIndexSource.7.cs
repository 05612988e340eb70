/// <summary>
/// Bounds provider that also hands out an array of integer indices.
/// </summary>
internal interface IIndexSource : IBoundsProvider2
{
    int[] GetIndices();
}
