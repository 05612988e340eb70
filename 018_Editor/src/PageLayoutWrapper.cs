/// <summary>
/// Wraps a BlockWrapper node, either attached fresh to a parent or supplied existing.
/// </summary>
internal sealed class PageLayoutWrapper : ContentBase<BlockWrapper>
{
    private PageLayoutWrapper(MailSourceBase parent) : base(parent)
    {
    }

    private PageLayoutWrapper(MailSourceBase parent, BlockWrapper node) : base(node, parent)
    {
    }
}
