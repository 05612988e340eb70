/// <summary>
/// Holds a name and a target report element; both overridden methods have empty bodies, so calling
/// them has no effect.
/// </summary>
internal sealed class BindingDeclaration : ModelBase
{
    public BindingDeclaration(string name, ReportElement target)
    {
        this.name = name;
        this.target = target;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Finish()
    {
    }
}
