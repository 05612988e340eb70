/// <summary>
/// Returns the value unchanged when its count is exactly 97; any other count goes to the base
/// factory's ApplyResult.
/// </summary>
internal sealed class CodeFilter : DualSurfaceState.StateFactory
{
    public override Value2 ApplyResult(Value2 value, ParseContext context, TreeNodeBase node)
    {
        if (value.GetCount() != 97)
        {
            return base.ApplyResult(value, context, node);
        }
        return value;
    }
}
