/// <summary>
/// Builds a filled path from the points of the context, which must be a PolygonGeometry, and hands
/// it to the current state.
/// </summary>
internal sealed class ActionExecutor : GuardedOperation
{
    protected override void Execute()
    {
        var path = GraphicsPath2.FromPoints((GetContext() as PolygonGeometry).GetPoints(), false);
        path.SetFillPaint(GetState().bcrf());
        GetState().__n58e73a33f98dd035696287e7(path);
    }
}
