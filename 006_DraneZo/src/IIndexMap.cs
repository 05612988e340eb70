/// <summary>
/// Image decoder that also returns an array of integer indices.
/// </summary>
internal interface IIndexMap : IImageDecoder
{
    int[] GetIndices();
}
