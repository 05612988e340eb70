/// <summary>
/// Both ParseValue overloads hand the session, canvas, value and a value read from the canvas
/// surface to ResolveLayoutScaled; the overload without a session passes a null session.
/// </summary>
internal sealed class ResultBuilder3 : ParserBase2<IPaint>
{
    protected override IPaint ParseValue(IResourceSession session, Canvas canvas, string value)
    {
        IPaint result = ResolveLayoutScaled(session, canvas, value, canvas.GetSurface().__n6ef304cdd0ff1473e2d623ee());
        return result;
    }

    protected override IPaint ParseValue(Canvas canvas, string value)
    {
        IResourceSession session = default;
        IPaint result = ResolveLayoutScaled(session, canvas, value, canvas.GetSurface().__n6ef304cdd0ff1473e2d623ee());
        return result;
    }
}
