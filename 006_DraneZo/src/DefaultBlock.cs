/// <summary>
/// Stores the given name and scope element, marks itself active, and overrides both inherited
/// members with bodies that do nothing.
/// </summary>
internal sealed class DefaultBlock : ModelBase
{
    public DefaultBlock(string localName, ReportElement scope)
    {
        eqwd = localName;
        target = scope;
        isActive = true;
    }

    #region ModelBase

    public override void __nf63639a1497252807e5ada94(ReportElement visitor)
    {
        return;
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        return;
    }

    #endregion
}
