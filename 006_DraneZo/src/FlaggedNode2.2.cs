/// <summary>
/// Wraps an owner node with an ItemKind4 flag set and an inclusive switch. The node is available
/// while any flag bit remains. ClearFlags removes bits and returns this node, so 0110 cleared with
/// 0010 leaves 0100.
/// </summary>
internal sealed class FlaggedNode2 : WrapperBase
{
    private bool isInclusive;
    private ItemKind4 flags;

    internal FlaggedNode2(ItemKind4 source, DocumentNode2 owner, bool readGlobalContent = true) : base(owner)
    {
        isInclusive = readGlobalContent;
        flags = source;
    }

    internal ItemKind4 GetFlags()
    {
        return this.flags;
    }

    internal bool IsInclusive()
    {
        return this.isInclusive;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override bool IsAvailable()
    {
        return this.flags != 0;
    }

    internal FlaggedNode2 ClearFlags(ItemKind4 source)
    {
        this.flags = ~source & this.flags;
        return this;
    }
}
