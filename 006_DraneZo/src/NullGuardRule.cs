/// <summary>
/// Applies only when context.dtgb() is non-null; it then passes a pxi wrapping that value to dtgc
/// and calls emhj.
/// </summary>
internal sealed class NullGuardRule : rjl
{
    public override bool CanApply(ofl context)
    {
        return context.dtgb() != null;
    }
    public override void Apply(ofl context)
    {
        context.dtgc(new pxi(context.dtgb()));
        emhj(context);
    }
}
