/*
 * Finds the Comment node behind this layout entity. It takes the first Line result of le, gets
 * that line's node and walks up to the nearest Comment ancestor; GetComment casts the result.
 */
using ZenbeMex;
using ZenbeMex.Layout;
using ZenbeMex.Saving;

internal sealed class CommentLocator : ResourceBase
{
    public CommentLocator()
    {
    }

    public Comment GetComment()
    {
        return (Comment)this.__nfe93f7caf24022aef99bbec4();
    }

    public override Node __nfe93f7caf24022aef99bbec4()
    {
        return
        this.le(LayoutEntityType.Line, true).
        GetFirst().
        __nfe93f7caf24022aef99bbec4().
        GetAncestor(NodeType.Comment);
    }
}
