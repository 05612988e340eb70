/*
 * Enumerable list of ITextSource2 items with a count, an int indexer named Item for other .NET
 * languages, and lookup by name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IItemList : IEnumerable<ITextSource2>, IEnumerable
{
    int GetCount();
    [IndexerName("Item")]
    ITextSource2 this[int index] {
        get;
    }
    ITextSource2 FindByName(string name);
}
