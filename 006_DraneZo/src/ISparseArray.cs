/*
 * Positioned array of short values indexed by int or long; IndexerName gives both indexers the
 * member name Value.
 */
using System.Runtime.CompilerServices;

internal interface ISparseArray : IPositioned
{
    [IndexerName("Value")]
    short this[int index] { get; set; }

    [IndexerName("Value")]
    short this[long index] { get; set; }
}
