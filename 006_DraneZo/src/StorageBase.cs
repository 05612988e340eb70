/*
 * Abstract byte source that also acts as an indexed list of strings, with insert, remove by value
 * and removal by position.
 */
using System.Runtime.CompilerServices;

internal abstract class StorageBase : IByteSource
{
    public abstract int GetLength();

    public abstract byte[] GetBytes();

    public abstract string GetStringAt(int index);

    public abstract void Remove(string value);

    public abstract void Insert(string value, int index);

    public abstract void RemoveAt(int index);

    /// <summary>
    /// IndexerName makes other languages see this indexer as a property named Values instead of
    /// Item.
    /// </summary>
    [IndexerName("Values")]
    public abstract string this[int index]
    {
        get;
        set;
    }
}
