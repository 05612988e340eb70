/// <summary>
/// Exposes the footer's second layout as the default state and its first as the alternate. Before
/// returning a context, it applies each layout's margins to the matching secondary or tertiary
/// setting.
/// </summary>
internal sealed class LayoutPass : ModifierBase
{
    protected override PageLayout2 GetDefaultState()
    {
        return this.context.GetFooter().GetSecondLayout();
    }
    protected override PageLayout2 GetAlternateState()
    {
        return this.context.GetFooter().GetFirstLayout();
    }
    public override PlotSurface GetBaseContext()
    {
        // Secondary always pairs with the first layout's margins and tertiary with the second's;
        // settings that are not set are skipped.
        if (this.GetSecondary().IsSet())
        {
            this.ApplyTransformSet(this.context.GetFooter().GetFirstLayout().GetMargins(), this.GetSecondary());
        }
        if (this.GetTertiary().IsSet())
        {
            this.ApplyTransformSet(this.context.GetFooter().GetSecondLayout().GetMargins(), this.GetTertiary());
        }
        return this.GetActiveContext();
    }
    public override PlotSurface GetOverrideContext()
    {
        if (this.GetSecondary().IsSet())
        {
            this.ApplyBounds(this.context.GetFooter().GetFirstLayout().GetMargins(), this.GetSecondary());
        }
        if (this.GetTertiary().IsSet())
        {
            this.ApplyBounds(this.context.GetFooter().GetSecondLayout().GetMargins(), this.GetTertiary());
        }
        return this.PrepareContext();
    }
}
