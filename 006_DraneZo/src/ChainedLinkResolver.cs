/// <summary>
/// For a layout box that has a linked box, Apply opens a context scope, walks the linked box, walks
/// the box itself, then closes the scope. Calling ApplyTo alone leaves that scope open.
/// </summary>
internal sealed class ChainedLinkResolver : TreeWalker4
{
    public override void Apply(ParseResult result)
    {
        ApplyTo(result);
        base.Apply(result);
        LayoutBox box = result as LayoutBox;
        if (box != null && box.GetLinkedBox() != null)
        {
            context.EndScope();
        }
    }

    public override void ApplyTo(ParseResult result)
    {
        LayoutBox box = result as LayoutBox;
        if (box == null || box.GetLinkedBox() == null)
        {
            return;
        }

        context.BeginScope();
        base.Apply((ParseResult)box.GetLinkedBox());
    }
}
