/// <summary>
/// Holds archive header state as plain fields reached through get/set pairs: a flag byte, a title
/// string, two single StateHolder blocks and two StateHolder arrays. The arrays start empty rather
/// than null, while the single blocks and the title start null. HasFlagOne and HasFlagTwo test bits
/// 0 and 1 of the flag byte, so a flag value of 3 reports both. The setters store the references
/// they are given, and GetKind always returns 0.
/// </summary>
internal sealed class ArchiveHeader : Descriptor
{
    private byte flags;
    private StateHolder primaryBlock;
    private string title;
    private StateHolder secondaryBlock;
    private StateHolder[] primaryBlocks = new StateHolder[0];
    private StateHolder[] secondaryBlocks = new StateHolder[0];

    public ArchiveHeader()
    {
    }

    public byte GetFlags()
    {
        return flags;
    }

    public void SetFlags(byte value)
    {
        flags = value;
    }

    public bool HasFlagOne()
    {
        return (GetFlags() & 1) != 0;
    }

    public bool HasFlagTwo()
    {
        return (GetFlags() & 2) != 0;
    }

    public StateHolder GetPrimaryBlock()
    {
        return primaryBlock;
    }

    public void SetPrimaryBlock(StateHolder value)
    {
        primaryBlock = value;
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public StateHolder[] GetPrimaryBlocks()
    {
        return primaryBlocks;
    }

    public void SetPrimaryBlocks(StateHolder[] value)
    {
        primaryBlocks = value;
    }

    public StateHolder[] GetSecondaryBlocks()
    {
        return secondaryBlocks;
    }

    public void SetSecondaryBlocks(StateHolder[] value)
    {
        secondaryBlocks = value;
    }

    public StateHolder GetSecondaryBlock()
    {
        return secondaryBlock;
    }

    public void SetSecondaryBlock(StateHolder value)
    {
        secondaryBlock = value;
    }

    public override byte GetKind()
    {
        return 0;
    }
}
