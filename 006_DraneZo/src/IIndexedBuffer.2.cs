/// <summary>
/// Buffer source that also exposes an int index array.
/// </summary>
internal interface IIndexedBuffer : IBufferSource
{
    int[] GetIndices();
}
