/*
 * Stores pages in the base class's list, writes them in order to a new file, and keeps one shared
 * cursor that the collection's own IEnumerator members read after GetEnumerator last set it.
 */
using System.Collections;
using System.IO;
using Aspose.Rendering;

internal sealed partial class PageCollection : CollectionBase, IEnumerator, IEnumerable
{
    public PageCollection()
    {
    }

    internal int AddPage(GarmenixPage page)
    {
        // Returns the index the page was stored at.
        return List.Add((object)page);
    }

    public void SaveToFile(string path)
    {
        using (Stream stream = File.Create(path))
        {
            // One context serves every page written to this stream.
            WriteContext context = new WriteContext();
            NodeWriter writer = new NodeWriter(stream, context);
            for (int i = 0; i < Count; i++)
            {
                writer.cvyp((GarmenixNode)this[i]);
            }
            // Called once, after all pages and before the stream closes.
            writer.cvyp();
        }
    }

    void IEnumerator.Reset()
    {
        cgpg.Reset();
    }

    bool IEnumerator.MoveNext()
    {
        return cgpg.MoveNext();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        // Replaces the shared cursor, so an enumeration already running through it is abandoned.
        cgpg = List.GetEnumerator();
        cgpg.Reset();
        return cgpg;
    }

    [System.Runtime.CompilerServices.IndexerName("Item")]
    public GarmenixPage this[int index]
    {
        get
        {
            return (GarmenixPage)List[index];
        }
        set
        {
            List[index] = (object)value;
        }
    }

    object IEnumerator.Current
    {
        get
        {
            return cgpg.Current;
        }
    }
}
