/*
 * Stores GarmenixPage objects in a CollectionBase list and writes them in index order to a new
 * file through one NodeWriter. It also acts as its own enumerator by forwarding to the list's
 * enumerator, so GetEnumerator must be called before Reset, MoveNext or Current.
 */
using System.IO;
using System.Collections;
using Aspose.Rendering;

internal sealed class PageCollection : CollectionBase, IEnumerator, IEnumerable
{
    private IEnumerator enumerator;

    public PageCollection()
    {
    }

    internal int Add(GarmenixPage node)
    {
        return List.Add(node);
    }

    public void Save(string trgFile)
    {
        // File.Create replaces any existing file, and the using block closes the stream even if a
        // write throws.
        using (Stream fs = File.Create(trgFile)) {
            WriteOptions options = new WriteOptions();
            NodeWriter em = new NodeWriter(fs, options);
            for (int i = 0; i < this.Count; i++) {
                em.WriteNode(this[i]);
            }
            em.WriteNode();
        }
    }

    #region IEnumerator

    void System.Collections.IEnumerator.Reset()
    {
        enumerator.Reset();
    }

    bool System.Collections.IEnumerator.MoveNext()
    {
        return enumerator.MoveNext();
    }

    IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        // Each call replaces the shared field, so the IEnumerator members here follow only the
        // most recently created enumerator.
        enumerator = this.List.GetEnumerator();
        enumerator.Reset();
        return enumerator;
    }

    object System.Collections.IEnumerator.Current
    {
        get
        {
            return enumerator.Current;
        }
    }

    #endregion

    #region Indexer

    [System.Runtime.CompilerServices.IndexerName("dsfh")]
    public GarmenixPage this[int index]
    {
        get
        {
            return ((GarmenixPage)(List[index]));
        }
        set
        {
            List[index] = value;
        }
    }

    #endregion
}
