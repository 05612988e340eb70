/// <summary>
/// Data-source settings whose result kind is always WebQueryFlag.Olap, with an optional label.
/// </summary>
internal sealed class OlapSettings : DataSourceBase2
{
    internal string label;

    public OlapSettings()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override WebQueryFlag ResolveResult()
    {
        return WebQueryFlag.Olap;
    }
}
