/// <summary>
/// Filter that accepts an emit context only when its width is zero.
/// </summary>
sealed class ZeroFilter : Filter<EmitContext>
{
    public override bool IsSatisfied(EmitContext caption)
    {
        return caption.GetWidth() == 0;
    }
}
