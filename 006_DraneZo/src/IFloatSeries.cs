/// <summary>
/// Float series extending mrl, readable and writable through indexers taking int or long.
/// </summary>
internal interface IFloatSeries : mrl
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    float this[int index] { get; set; }

    [System.Runtime.CompilerServices.IndexerName("Item")]
    float this[long index] { get; set; }
}
