/// <summary>
/// Pushes render state on the invocation's drawing context, builds a layout block, takes a group
/// for it from the page style, adds any inner node's output, then arranges and returns the group.
/// </summary>
internal sealed class ScopedInterceptor : ElementBase3
{
    private ConfigNode inner;

    public override Element4 Intercept(Invocation invocation)
    {
        LayoutBlock block;
        // Undone in the finally block, so the state is popped even when building throws.
        invocation.ajqf().dnoz(RenderState());
        try
        {
            LayoutBlock created = CreateLayoutBlock(invocation);
            block = created;
            GroupElement2 group = GetPageStyle().fshj(block);
            GroupElement2 result = group;
            // With no inner node, the group gets no nested content.
            if (GetInner() != null)
            {
                result.__n0e5adb02bc38ca699b6bf8d1(GetInner().apnw(invocation, RenderState().dxwy(), block));
            }
            ScopedInterceptor self = this;
            DrawingContext2 context = invocation.ajqf();
            GroupElement2 items = result;
            self.ArrangeItems(context, items);
            return result;
        }
        finally
        {
            invocation.ajqf().dnpa();
        }
    }

    public ConfigNode GetInner()
    {
        return inner;
    }

    public void SetInner(ConfigNode value)
    {
        inner = value;
    }
}
