/// <summary>
/// Error for a page that is claimed by more than one StructTreeRoot filter. ToString reports the
/// page from ComputeResultCode and the Level page number given to the constructor.
/// </summary>
internal sealed class StructureLevel : ResolutionException
{
    public int Level;

    public StructureLevel(int pagenumber, IIndexedCollection<INode> stream)
        : base((ICounterState)stream)
    {
        this.Level = pagenumber;
    }

    public override string ToString()
    {
        int invalidFilterCount = 0;
        return 
            "Unable to specify filter of StructTreeRoot for important element from page " + 
            (invalidFilterCount = ComputeResultCode()).ToString() + 
            " (page is used by more than one filter). Page number set to " + 
            Level.ToString() + ".";
    }
}
