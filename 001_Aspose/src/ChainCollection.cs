/*
 * Wraps CollectionBase with a typed read-only indexer that casts each item to CollectionItem2, and
 * adds a scan that checks whether any stored item is a Placeholder10.
 */
using System.Collections;

internal sealed class ChainCollection : CollectionBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string tag;

    public ChainCollection()
    {
    }

    [System.Runtime.CompilerServices.IndexerName("Item")]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public CollectionItem2 this[
       int index
   ]
    {
        get
        {
            // An item that is not a CollectionItem2 makes this cast throw InvalidCastException.
            return (CollectionItem2)InnerList[index];
        }
    }

    /// <summary>
    /// Linear scan that stops at the first Placeholder10. An empty collection, or one that holds
    /// only nulls, returns true.
    /// </summary>
    internal bool HasNoPlaceholders()
    {
        for (int ai = 0; ai < this.Count; ai++)
        {
            object ob1 = InnerList[ai];
            if (ob1 != null && ob1 is Placeholder10)
            {
                return false;
            }
        }

        return true;
    }
}
