/*
 * Keeps pages in an untyped list, saves them to a file through PageWriter and lets the collection
 * act as its own enumerator. SaveToFile passes each page in index order, then makes one
 * parameterless call, while every IEnumerator member uses the enumerator GetEnumerator last stored
 * in bupr.
 */
using System.IO;
using Aspose.Rendering.Aspose.Foundation6002870;

internal sealed partial class PageCollection : System.Collections.CollectionBase, System.Collections.IEnumerator, System.Collections.IEnumerable
{
    public PageCollection()
    {
    }

    internal int AddPage(GarmenixPage page)
    {
        // Returns the index the page took, which equals the count before adding.
        return List.Add((object)page);
    }

    public void SaveToFile(string path)
    {
        // File.Create overwrites any existing file, and the using block closes the stream even if
        // a write throws.
        using (Stream stream = File.Create(path))
        {
            WriteState state = new WriteState();
            PageWriter writer = new PageWriter(stream, state);
            for (int i = 0; i < Count; i++)
            {
                writer.yqu((GarmenixNode)this[i]);
            }
            // Runs once, after every page, before the stream closes.
            writer.yqu();
        }
    }

    void System.Collections.IEnumerator.Reset()
    {
        bupr.Reset();
    }

    bool System.Collections.IEnumerator.MoveNext()
    {
        return bupr.MoveNext();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        // Calling this again replaces the shared enumerator, which restarts enumeration for every
        // caller using this collection.
        bupr = List.GetEnumerator();
        bupr.Reset();
        return bupr;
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

    object System.Collections.IEnumerator.Current
    {
        get { return bupr.Current; }
    }
}
