/// <summary>
/// Expression node of priority 1 that wraps its first argument between two string-table strings. It
/// builds a theme color from that text and the context scope's color, which is null when there is
/// no context or no scope.
/// </summary>
internal sealed class ExpressionFunction : ExpressionBase
{
    public override int GetPriority()
    {
        return 1;
    }
    public override IBlendResult Evaluate(IBlendResult[] arguments, RenderContext5 context)
    {
        ColorValue4 color = context == null ? null : context.GetScope() == null ? null : context.GetScope().GetColor();
        return ThemeColor.Create(color, StringTable5.Lookup(-843836668) + arguments[0] + StringTable5.Lookup(-844758521));
    }
}
