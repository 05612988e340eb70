/// <summary>
/// Runs an invocation by building a fixed layout block and returning a page-style group. The
/// group's first child is a path holding the block's rendered image, followed by the arranged
/// items. SetContext must supply the renderer before Run is called.
/// </summary>
internal sealed class ContextRunner : ElementBase3
{
    private ImageRenderer context;

    public override Element4 Run(Invocation invocation)
    {
        // The pushed render state stays on the stack for the whole build and is popped in finally,
        // even if a step throws.
        invocation.GetStack().Push(RenderState());
        try
        {
            LayoutBlock block = CreateLayoutBlock(invocation);
            block.SetFixed(true);
            GroupElement2 group = GetPageStyle().CreateGroup(block);
            PathElement path = BuildPath(block);
            group.Insert(0, path);
            ArrangeItems(invocation.GetStack(), group);
            return group;
        }
        finally
        {
            invocation.GetStack().Pop();
        }
    }

    private PathElement BuildPath(LayoutBlock block)
    {
        PathElement path = GetPageStyle().CreatePath(block);
        // Saved so that the finally block restores the caller's enabled setting, even when
        // rendering throws.
        bool wasEnabled = GetContext().IsEnabled();
        try
        {
            GetContext().SetEnabled(true);
            path.SetImage(GetContext().Render(block.GetContent()));
        }
        finally
        {
            GetContext().SetEnabled(wasEnabled);
        }
        return path;
    }

    public ImageRenderer GetContext()
    {
        return context;
    }

    public void SetContext(ImageRenderer value)
    {
        context = value;
    }
}
