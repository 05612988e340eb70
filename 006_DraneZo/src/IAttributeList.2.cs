/*
 * Counts attribute sets and reaches them by position or name; the indexer is exposed as Item.
 */
using System.Runtime.CompilerServices;

internal interface IAttributeList
{
    void SetEnabled(bool enabled);
    int GetLength();
    [IndexerName("Item")]
    IAttributeSet this[int index] { get; }
    IAttributeSet GetNamedItem(string name);
}
