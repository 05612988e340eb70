/// <summary>
/// Builds a graphics path from the context's points, appends it to the state and makes it the
/// current path.
/// </summary>
internal sealed class FieldBinder : GuardedOperation
{
    protected override void Execute()
    {
        GraphicsPath2 path = GraphicsPath2.FromPoints((GetContext() as PointPath2).GetPoints(), true);
        GetState().AppendPath(path);
        GetState().SetCurrentPath(path);
    }
}
