/// <summary>
/// Binds a SunPositionData object for scripts, with a name and description from the string table
/// and two read-only properties. Each getter reads a DomNode2 from the target, returns null when it
/// is absent, and otherwise wraps it for the current script engine through ValueConverter.
/// </summary>
internal sealed class SunPositionBinder : BindingBase<SunPositionData>
{
    public sealed override string BindingName()
    {
        return StringTable.GetString(-74617212);
    }

    protected override void BuildBindings(BindingContext<SunPositionData>.PropertyBuilder builder)
    {
        builder.AddProperty(StringTable.GetString(-74967820), ValueKind.ReadOnly, GetAzimuth, null);
        builder.AddProperty(StringTable.GetString(-74920780), ValueKind.ReadOnly, GetElevation, null);
    }

    public sealed override string BindingDescription()
    {
        return StringTable.GetString(-74615675);
    }

    private BindingValue GetAzimuth(SunPositionData target)
    {
        DomNode2 node = target.Azimuth;
        if(node == null)
        {
            return null;
        }
        return ValueConverter.Wrap(node, GetScriptEngine()).ToBindingValue();
    }

    private BindingValue GetElevation(SunPositionData target)
    {
        DomNode2 node = target.Elevation;
        if(node == null)
        {
            return null;
        }
        return ValueConverter.Wrap(node, GetScriptEngine()).ToBindingValue();
    }
}
