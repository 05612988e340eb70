/*
 * Stores GarmenixPage items in the base list, writes them to a file in index order, and enumerates
 * through a shared enumerator field.
 */
using Aspose.Rendering;

using System.IO;
using System.Collections;
using System.Xml.Serialization;

internal sealed partial class PageCollection : CollectionBase, IEnumerator, IEnumerable
{
    public PageCollection(){}

    /// <summary>
    /// Returns the new page's index.
    /// </summary>
    internal int AddPage(GarmenixPage value) 
    {
        return List.Add(value);
    }

    [System.Runtime.CompilerServices.IndexerName("dnli")]
    public GarmenixPage this[int a]
    {
        get
        {
            return (GarmenixPage)List[a];
        }
        set
        {
            List[a] = value;
        }
    }

    public void SaveToFile(string path)
    {
        // File.Create overwrites an existing file; the using block closes the stream after the
        // last write.
        using (Stream stream = System.IO.File.Create(path))
        {
            OutputContext settings = new OutputContext();
            NodeWriter serializer = new NodeWriter(stream, settings);
            for (int i = 0; i < this.Count; i++)
            {	
                serializer.bvre(this[i]);
            }
            // Called once, after all pages are written.
            serializer.bvre();
        }
    }
    #region IEnumerator 

    void IEnumerator.Reset()
    {
        cdto.Reset();
    }
    bool IEnumerator.MoveNext()
    {
        return cdto.MoveNext();
    }
    object IEnumerator.Current
    {
        get
        {
            return cdto.Current; 
        }

    }
    /// <summary>
    /// Each call replaces cdto, so the IEnumerator members act on the latest enumerator returned
    /// here.
    /// </summary>
    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
        cdto = List.GetEnumerator();
        cdto.Reset();
        return cdto;
    }

    #endregion
}
