/*
 * An indexable, enumerable list of kwc items with a count, an array copy, and add and remove
 * calls.
 */
using System.Collections.Generic;
using System.Resources;
using System.Runtime.CompilerServices;
using DraneZo.Text;

internal interface IElementList : System.Collections.Generic.IEnumerable<kwc>, System.Collections.IEnumerable
{
    int GetCount();
    /// <summary>
    /// IndexerName fixes the indexer's metadata name as Item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    kwc this[int index] { get; }
    kwc[] ToArray();
    void Add(kwc item);
    void Remove(kwc item);
    void RemoveAt(int index);
}
