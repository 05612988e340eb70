/*
 * Stores strings by index through methods and an Item indexer, removes them by value or index, and
 * returns a byte form.
 */
using System.Runtime.CompilerServices;

interface IStringStore
{

    string GetString(int index);

    void SetString(string value, int index);

    void Remove(string value);

    void RemoveAt(int index);

    [IndexerName("Item")]
    string this[int index] { get; set; }

    byte[] GetBytes();
}
