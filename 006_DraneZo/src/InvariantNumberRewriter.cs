/*
 * A state factory that resolves values and rewrites timing values at default index 0, setting
 * their text to the scale in invariant form. ResolveTarget marks every resolved value's surface
 * state with the "math-fonttype" secondary key and the "mtext" primary key. ResolveFromProvider
 * feeds ResolveTarget the name held under TargetKey.
 */
using System.Globalization;

internal sealed class InvariantNumberRewriter : DualSurfaceState.StateFactory
{
    /// <summary>
    /// Invariant formatting keeps '.' as the decimal separator whatever the thread culture, so 1.5
    /// is written "1.5", not "1,5".
    /// </summary>
    private CultureInfo culture = CultureInfo.InvariantCulture;
    public InvariantNumberRewriter(int nesting) : base(nesting)
    {
    }
    public override Value2 ResolveTarget(ParseContext context, string name, TreeNodeBase node)
    {
        Value2 result = base.ResolveTarget(context, name, node);
        result.GetSurfaceState().SetSecondarySurface(InternedKey.Create(118, "math-fonttype"), true);
        result.GetSurfaceState().SetPrimarySurface(InternedKey.Create(53, "mtext"), true);
        return result;
    }
    protected override Value2 ResolveFromProvider(ParseContext context)
    {
        // A missing target, or one without text, yields null instead of a resolved value.
        Value2 target = context.FindValue(this.TargetKey);
        if (target != null)
        {
            string name = target.GetText();
            if (name != null)
            {
                return this.ResolveTarget(context, name, context.GetCurrentNode());
            }
        }
        return null;
    }
    public override Value2 ApplyResult(Value2 value, ParseContext context, TreeNodeBase node)
    {
        ITimingValues timing = value.GetTimingValues();
        if (timing != null)
        {
            if (timing.GetDefaultIndex() == 0)
            {
                // When the ordered view is a BindingTarget with a ready inner value, the two
                // scales are multiplied, so 2 × 0.5 gives 1. Otherwise a WeightedValue pairs the
                // scale with the view.
                if (this.CreateOrderedView(context) is BindingTarget)
                {
                    BlockValue inner = ((BindingTarget)this.CreateOrderedView(context)).GetInner();
                    if (inner != null && inner.IsReady())
                    {
                        value = Defaults.FromScale(timing.MeasureScale() * ((ITimingValues)inner).MeasureScale());
                    }
                    else
                    {
                        value = new WeightedValue(timing.MeasureScale(), this.CreateOrderedView(context));
                    }
                }
                Value2 result = base.ApplyResult(value, context, node);
                // The text comes from the original timing scale, not from the combined value. It
                // is set even when no BindingTarget replaced the value.
                result.SetText(timing.MeasureScale().ToString(this.culture));
                return result;
            }
        }
        return base.ApplyResult(value, context, node);
    }
}
