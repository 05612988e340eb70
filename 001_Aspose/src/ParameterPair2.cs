/// <summary>
/// Holds a primary ElementRenderer and a secondary AreaDefaults for a chart context. The
/// constructor sets the secondary fill to palette colour 55 and the primary line to palette colour
/// 40, both taken from GetLayer(false). The setters replace either part without reapplying those
/// colours.
/// </summary>
internal sealed class ParameterPair2 : ManagedResource
{
    internal ParameterPair2(ChartContext2 context)
    {
        primaryPart = new ElementRenderer((ChartElement)context);
        secondaryPart = new AreaDefaults(context);
        secondaryPart.SetFillColor(context.GetLayer(false).GetPaletteColor(55));
        primaryPart.SetLineColor(context.GetLayer(false).GetPaletteColor(40));
    }

    internal ElementRenderer GetPrimary()
    {
        return (ElementRenderer)(object)primaryPart;
    }

    internal void SetPrimary(ElementRenderer renderer)
    {
        primaryPart = renderer;
    }

    internal AreaDefaults GetSecondary()
    {
        return (AreaDefaults)(object)secondaryPart;
    }

    internal void SetSecondary(AreaDefaults defaults)
    {
        secondaryPart = defaults;
    }
}
