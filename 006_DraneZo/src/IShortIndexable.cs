/*
 * ISized store of shorts, read and written by int or long index, with the indexer named Value.
 */
using System.Runtime.CompilerServices;

       internal interface IShortIndexable : ISized
    {
        [IndexerName("Value")]
        short this[long index] { get; set; }
        [IndexerName("Value")]
        short this[int index] { get; set; }
    }
