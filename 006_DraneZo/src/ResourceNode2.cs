/// <summary>
/// A model node that is created already active and locked, keeping its name and target element. One
/// override stores the length that UnitParser parses from it as text, and the other override does
/// nothing.
/// </summary>
internal sealed class ResourceNode2 : ModelBase
{
    public ResourceNode2(string name, ReportElement target)
    {
        base.resourceName = name;
        base.target = target;
        base.isActive = true;
        base.isLocked = true;
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        int length = UnitParser.ParseLength(this);
        base.lengthText = length.ToString();
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}
