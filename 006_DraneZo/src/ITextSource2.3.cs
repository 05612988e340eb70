/*
 * IndexerName makes the int indexer appear as Item to languages without indexer syntax. Entries
 * can also be looked up by string.
 */
using System.Security;

interface ITextSource2
{
    string GetName();
    string GetValue();
    string GetDescription();
    int GetLength();
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IResourceInfo2 this[int p0] { get; }
    IResourceInfo2 GetEntry(string p0);
}
