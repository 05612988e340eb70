using System;

/// <summary>
/// Exposes six read-write properties and rewrites two method names before the base dispatch.
/// </summary>
internal sealed class PatternElementSchema : TypeRegistrationBase
{
    private static readonly Type targetType;

    static PatternElementSchema()
    {
        targetType = typeof(qij);
    }
    public override void RegisterProperties()
    {
        eyvu(StringTable.xmn(-74743215), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75311003), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75310199), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75355198), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
    }

    public override Type TargetType()
    {
        return targetType;
    }
    protected override Type ContainerNamespace()
    {
        return FunctionRegistry.ebgj;
    }

    protected override ScriptValue InvokeMethod(string name, ScriptValue target, ScriptValue[] arguments)
    {
        // Either of these two incoming method names gets the same fixed suffix, so both resolve to
        // one suffixed method in the base lookup.
        if (name == StringTable.xmn(-74974567) || name == StringTable.xmn(-74974583))
        {
            name += StringTable.xmn(-74974535);
        }
        // Every other name passes through unchanged.
        return base.InvokeMethod(name, target, arguments);
    }
}
