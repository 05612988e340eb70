/// <summary>
/// Model entry that pairs a heading with a target report element and starts active. Its two
/// overrides do nothing.
/// </summary>
internal sealed class NamedLink : ModelBase
{
    public NamedLink(string heading, ReportElement target)
    {
        m_heading = heading;
        this.target = target;
        isActive = true;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element) { }

    public override void ClearNumberFormat() { }
}
