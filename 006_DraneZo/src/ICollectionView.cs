/*
 * Mutable, indexed view over content elements, with a count, a current item, an index array, add,
 * remove by position and clear.
 */
using System.ComponentModel;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface ICollectionView
{
    int GetCount();

    /// <summary>
    /// The indexer is exposed under the name Item and takes a long index, while Remove and GetCount
    /// use int.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IContentElement this[long index]
    {
        get;
    }

    int[] GetIndices();

    IContentElement GetCurrent();

    void Add(IContentElement item);

    void Remove(int index);

    void Clear();
}
