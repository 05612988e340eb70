/// <summary>
/// Draws one text element: stops unless the current state holds a FontFile2, measures it, applies
/// the measurement to the shared context, then draws with the page matrix.
/// </summary>
internal sealed class ElementLinkAction : ElementActionBase
{
    private FontObject font;

    public ElementLinkAction(FontObject icontent, PathLink metrics) : base(metrics)
    {
        font = icontent;
    }

    public override void Execute()
    {
        ITextRenderingState state = Context.State.GetCurrent();
        FontFile2 metric = state.GetCurrent() as FontFile2;

        if (metric == null)
        {
            return;
        }

        var tuple = ElementActionBase.Measure(state, metric, Context);

        ElementActionBase.Apply(tuple, Context);

        Draw(Context.State.GetPage().GetMatrix(), tuple.Height,
            tuple.Width, state as GlyphRun2);
    }
}
