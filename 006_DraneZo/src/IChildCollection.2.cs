/*
 * Combines list, enumeration and XML handling of IXmpValue items with a read-only lookup of a
 * child by string name.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IChildCollection : IItemList, IEnumerable<IXmpValue>, System.Collections.IEnumerable, IXmlContext, IXmpValue, IXmlNodeHandler
{
    [IndexerName("Item")]
    IXmpValue this[string name]
    {
        get;
    }
}
