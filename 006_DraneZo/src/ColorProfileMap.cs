/*
 * Describes ColorProfileTarget to the script-object binder by registering five properties, named
 * from the string table. The static constructor sets the static targetType that the TargetType
 * property returns.
 */
using System;

internal sealed partial class ColorProfileMap : BindingBase
{
    static ColorProfileMap()
    {
        targetType = typeof(ColorProfileTarget);
    }

    public override void RegisterMembers()
    {
        // The last two keys registered here are also registered by ConfigurationMap and
        // SecondaryConfigurationMap.
        Register(StringTable.Get(244010599), ComponentKind.Property);
        Register(StringTable.Get(243291675), ComponentKind.Property);
        Register(StringTable.Get(243317463), ComponentKind.Property);
        Register(StringTable.Get(243639394), ComponentKind.Property);
        Register(StringTable.Get(244007587), ComponentKind.Property);
    }

    public override Type TargetType
    {
        get { return targetType; }
    }

    protected override Type BinderType
    {
        get { return ScriptObjectBinder.ObjectType; }
    }
}
