/// <summary>
/// Numeric source indexed by int or long, reading and writing short values.
/// </summary>
internal interface IShortIndexer : INumericSource2
{
    short this[int index] { get; set; }

    short this[long index] { get; set; }
}
