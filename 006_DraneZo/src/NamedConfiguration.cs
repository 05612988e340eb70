/// <summary>
/// Starts active with a name and target. Refresh copies the name into text, and the element hook
/// does nothing.
/// </summary>
internal sealed class NamedConfiguration : ModelBase
{
    public NamedConfiguration(string n, ReportElement r)
    {
        name = n;
        target = r;
        isActive = true;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Refresh()
    {
        text = name;
    }
}
