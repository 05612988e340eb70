/// <summary>
/// Sized float buffer indexed by int or by long, with both indexers named Item.
/// </summary>
interface IFloatBuffer : ISized
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    float this[int p0] { get; set; }
    [System.Runtime.CompilerServices.IndexerName("Item")]
    float this[long p0] { get; set; }
}
