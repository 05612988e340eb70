/*
 * An IIndexer whose short elements can be addressed by either an int or a long index.
 */
#nullable disable
#pragma warning disable CS1591
internal interface INumericIndexer : IIndexer
{
  short this[int index] { get; set; }

  short this[long index] { get; set; }
}
