/// <summary>
/// Binds a PointsData object for scripts, with a name and description from the string table and two
/// read-only properties. Each getter reads a DomNode2 from the target, returns null when it is
/// absent, and otherwise wraps it for the current script engine through ValueConverter.
/// </summary>
internal sealed class PointsBinder : BindingBase<PointsData>
{
    public sealed override string BindingName()
    {
        return StringTable.GetString(-74640058);
    }

    protected override void BuildBindings(BindingContext<PointsData>.PropertyBuilder builder)
    {
        builder.AddProperty(StringTable.GetString(-74640096), ValueKind.ReadOnly, GetPoints, null);
        builder.AddProperty(StringTable.GetString(-74640035), ValueKind.ReadOnly, GetAnimatedPoints, null);
    }

    public sealed override string BindingDescription()
    {
        return StringTable.GetString(-74615765);
    }

    private BindingValue GetPoints(PointsData target)
    {
        DomNode2 node = target.Points;
        if(node == null)
        {
            return null;
        }
        return ValueConverter.Wrap(node, GetScriptEngine()).ToBindingValue();
    }

    private BindingValue GetAnimatedPoints(PointsData target)
    {
        DomNode2 node = target.AnimatedPoints;
        if(node == null)
        {
            return null;
        }
        return ValueConverter.Wrap(node, GetScriptEngine()).ToBindingValue();
    }
}
