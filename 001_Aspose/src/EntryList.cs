/*
 * Wraps a fixed array of eih items and gives its count, its emptiness and read-only indexed
 * access.
 */
using Aspose.Cells;

internal sealed class EntryList : ICustomElement
{
    private readonly eih[] entries;


    
    public EntryList(eih instance)
    {
        this.entries = new eih[]
        {
            instance
        };
    }

    public EntryList(eih[] instance)
    {
        // Cloning the array keeps later changes to the caller's array out of this list, but the
        // items themselves are shared.
        this.entries = (eih[])instance.Clone();
    }
    public int GetCount()
    {
        return this.entries.Length;
    }
    public bool IsEmpty()
    {
        return this.entries.Length == 0;
    }
    public eih this
      [int i]
    {
        get
        {
            return this.entries[i];
        }
    }
}
