/// <summary>
/// Indexes short values by either an int or a long position, for both reading and writing.
/// </summary>
internal interface IIndexedShortCollection : IMetricSource
{
    short this[int index] { get; set; }

    short this[long index] { get; set; }
}
