/*
 * Indexes IContentElement items by long, though GetIndices and RemoveAt use int, and tracks a
 * current element.
 */
using System.Runtime.CompilerServices;

internal interface ISparseArray
{
    int GetCount();
    [IndexerName("Element")]
    IContentElement this[long index] {
        get;
    }
    int[] GetIndices();
    IContentElement GetCurrent();
    void SetCurrent(IContentElement element);
    void RemoveAt(int index);
    void Clear();
}
