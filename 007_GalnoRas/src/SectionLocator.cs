/*
 * A layout entity whose typed child sequences come from le. It finds its Section node by taking
 * the first BodyEntity, the first Line result under it and that line's node, then the nearest
 * Section ancestor; GetSection casts that node.
 */
using ZenbeMex;
using ZenbeMex.Layout;
using ZenbeMex.Saving;

internal sealed class SectionLocator : LayoutEntity
{
    public SectionLocator()
    {
    }

    public ItemSequence<BodyEntity> GetStories()
    {
        return this.le<BodyEntity>();
    }

    public ItemSequence<NamedResource> GetFrames()
    {
        return this.le<NamedResource>();
    }

    public ItemSequence<CommentLocator> GetComments()
    {
        return this.le<CommentLocator>();
    }

    public Section GetSection()
    {
        return (Section)this.__nfe93f7caf24022aef99bbec4();
    }

    public override Node __nfe93f7caf24022aef99bbec4()
    {
        return
        this.GetStories().
        GetFirst().
        le(LayoutEntityType.Line, true).
        GetFirst().
        __nfe93f7caf24022aef99bbec4().
        GetAncestor(NodeType.Section);
    }
}
