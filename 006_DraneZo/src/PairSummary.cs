/// <summary>
/// Builds a display name from three pairs of values, arak, aral and aram, taken from both Defaults.
/// Each pair is formatted with one shared format text, and the three results are joined by resource
/// texts and wrapped in two more pairs of resource texts.
/// </summary>
internal sealed class PairSummary : IDisplayNameProvider
{
    private Defaults _first;
    private Defaults _second;

    public PairSummary(Defaults a, Defaults b)
    {
        _first = a;
        _second = b;
    }

    public string GetDisplayName()
    {
        var a = ResourceStrings.GetText(-924399837);
        var b = ResourceStrings.GetText(-924399782);
        b += string.Format(a, _first.arak(), _second.arak());
        b += ResourceStrings.GetText(-924399767);
        b += string.Format(a, _first.aral(), _second.aral());
        b += ResourceStrings.GetText(-924399751);
        b += string.Format(a, _first.aram(), _second.aram());

        var img = ResourceStrings.GetText(-924399755) + b + ResourceStrings.GetText(-924399681);
        return ResourceStrings.GetText(-924399665) + img + ResourceStrings.GetText(-924400730);
    }
}
