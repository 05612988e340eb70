/// <summary>
/// Adapts path element visits to an IPathContext and narrows each coordinate to float. A node
/// closes any open subpath and then moves to its point. Line points and six-coordinate curves pass
/// straight through, and Finish closes the last subpath.
/// </summary>
internal sealed class ElementAdapter : IElementVisitor2, ITransformTarget
{
    private IPathContext context;

    public ElementAdapter(IPathContext resultContext)
    {
        context = resultContext;
    }

    public void VisitNode(FieldMember pos)
    {
        context.ClosePath();
        context.MoveTo((float)pos.dfcw(), (float)pos.dfcy());
    }

    public void __n7cbac6873ccd8182fdc1d518(Point2D pos)
    {
        context.__n7cbac6873ccd8182fdc1d518((float)pos.GetX(), (float)pos.GetY());
    }

    public void VisitReference(EventMember bez)
    {
        context.BezierCurveTo((float)bez.gbgn(), (float)bez.gbgp(), (float)bez.gbgr(), (float)bez.gbgt(), (float)bez.gbgv(), (float)bez.gbgx());
    }

    public void Finish()
    {
        context.ClosePath();
    }
}
