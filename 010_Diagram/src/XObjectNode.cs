/// <summary>
/// Mask encoder node built from a block context; it reports its resource kind as XObject.
/// </summary>
internal class XObjectNode : MaskEncoder
{
    internal XObjectNode(BlockContext ele)
        : base(ele)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override ResourceKind NodeKind()
    {
        return ResourceKind.XObject;
    }
}
