/// <summary>
/// Model element created with an id and target, an empty key, and both flags false. Its css
/// override does nothing, and the other override copies eqwd into eqwe.
/// </summary>
internal sealed class SimpleTextElement : ModelBase
{
    public SimpleTextElement(string iid, ReportElement element)
    {
        this.eqwd = iid;
        this.target = element;
        this.key = string.Empty;
        this.isActive = false;
        this.isEnabled = false;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement css)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        eqwe = eqwd;
    }
}
