/// <summary>
/// Sealed element node that derives directly from ElementNodeBase, not from ParagraphBase.
/// </summary>
internal sealed class ParagraphNode : ElementNodeBase
{
    public ParagraphNode()
    {
    }
}
