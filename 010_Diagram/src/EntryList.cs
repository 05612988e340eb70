using Aspose.Diagram;
using System.Collections;

/// <summary>
/// swrdinfo list
/// </summary>
internal sealed class EntryList : ArrayList
{
    /// <summary>
    /// Constructor
    /// </summary>
    public EntryList()
    {
    }

    /// <summary>
    /// Returns the Second of the first pair whose First matches, or -1 if none does.
    /// </summary>
    internal int LookupValue(int swrd)
    {
        for (int i = 0; i < this.Count; i++)
        {
            if (this[i].First == swrd)
                return this[i].Second;
        }
        return -1;
    }

    /// <summary>
    /// Gets or sets an object into/from a certain index.
    /// </summary>
    /// <value>Decorated object.</value>
    [System.Runtime.CompilerServices.IndexerName("_Item")]
    public IndexPair this[int index]
    {
        get
        {
            // Items that are not IndexPair read as null.
            return (this as ArrayList)[index] as IndexPair;
        }
        set
        {
            (this as ArrayList)[index] = value;
        }
    }
}
