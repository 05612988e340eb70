/// <summary>
/// A yvi that also exposes an array of integer indices.
/// </summary>
internal interface IIndexed : yvi
{
    int[] GetIndices();
}
