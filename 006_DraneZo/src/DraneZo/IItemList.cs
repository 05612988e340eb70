/*
 * Mutable, enumerable list of XMP properties with a count, an indexer, an array copy, Add, and
 * removal either by item or by index.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DraneZo
{
    internal interface IItemList : System.Collections.Generic.IEnumerable<IXmpProperty>
    {
        int GetCount();

        [IndexerName("Item")]
        IXmpProperty this[int index] { get; }

        IXmpProperty[] ToArray();

        void Add(IXmpProperty property);

        void Remove(IXmpProperty property);

        void RemoveAt(int index);
    }
}
