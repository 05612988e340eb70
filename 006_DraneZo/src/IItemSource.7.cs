/*
 * Yields graphics state items as an enumerable sequence.
 */
using System.Collections.Generic;

interface IItemSource {
    IEnumerable<IGraphicsState6> GetItems();
}
