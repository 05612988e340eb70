/// <summary>
/// Stores a target name and report element in inherited fields; both overridden hooks do nothing.
/// </summary>
internal sealed class NamedNodeRef : ModelBase
{
    public NamedNodeRef(string a, ReportElement b)
    {
        targetName = a;
        target = b;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement a)
    {
    }

    public override void Finish()
    {
    }
}
