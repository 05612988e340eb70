/// <summary>
/// Turns a run's fill and outline paint into colors by evaluating each against the render context
/// captured at construction. An outline without paint yields transparent instead of being
/// evaluated.
/// </summary>
internal sealed class CascadeResolver : IFilterProvider
{
    private readonly RenderContext6 context;

    public CascadeResolver(RenderContext6 context)
    {
        this.context = context;
    }

    public ColorValue9 GetFilter(RunProperties properties)
    {
        EvaluatorBase fill = properties.GetFill();
        return fill.Evaluate(context);
    }

    public ColorValue9 GetOutlineFilter(RunProperties properties)
    {
        if (properties.GetOutline().GetPaint() == null)
        {
            return ColorValue9.Transparent;
        }
        EvaluatorBase paint = properties.GetOutline().GetPaint();
        return paint.Evaluate(context);
    }
}
