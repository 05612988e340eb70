/// <summary>
/// Buffer of 16-bit values indexed by int or long; both indexers share the name TheItem.
/// </summary>
internal interface IShortBuffer : IMeasured
{
    [System.Runtime.CompilerServices.IndexerName("TheItem")]
    short this[int index] { get; set; }

    [System.Runtime.CompilerServices.IndexerName("TheItem")]
    short this[long index] { get; set; }
}
