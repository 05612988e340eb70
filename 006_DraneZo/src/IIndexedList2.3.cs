/*
 * List of IOutlineNode entries with add, remove, clear, count, indices and a current entry.
 */
using System.Runtime.CompilerServices;

       internal interface IIndexedList2
    {
        [IndexerName("Entry")]
        IOutlineNode this[long index] { get; }
        int GetCount();
        int[] GetIndices();
        IOutlineNode GetCurrent();
        void Clear();
        void AddEntry(IOutlineNode entry);
        void RemoveAt(int index);
    }
