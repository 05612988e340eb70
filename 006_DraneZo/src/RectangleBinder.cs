/// <summary>
/// Copies a placement into the current state.
/// </summary>
internal sealed class RectangleBinder : GuardedOperation
{
    protected override void Execute()
    {
        // The context must be a Placement2; any other type makes the cast return null and the next
        // line throw.
        Placement2 placement = GetContext() as Placement2;
        GetState().SetSource(placement.GetSource());
        GetState().SetTarget(placement.GetTarget());
        // Width and height are narrowed to float, which can lose precision.
        GetState().SetWidth((float)placement.GetWidth());
        GetState().SetHeight((float)placement.GetHeight());
    }
}
