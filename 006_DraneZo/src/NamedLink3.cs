internal sealed class NamedLink3 : ModelBase
{
    public NamedLink3(string value, ReportElement engine) : base ()
    {
        this.name = value;
        this.target = engine;
    }

    /// <summary>
    /// Both overrides do nothing, so this link holds only its name and target.
    /// </summary>
    public override void __nf63639a1497252807e5ada94(ReportElement eng)
    { }

    public override void Invalidate()
    { }
}
