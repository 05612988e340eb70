/// <summary>
/// Indexer of ints that can be read and written by either an int or a long index.
/// </summary>
internal interface IIndexedValues : ICounterSource
{
    int this[int index] { get; set; }
    int this[long index] { get; set; }
}
