/*
 * Describes ConfigurationTarget to the script-object binder by registering seven properties, named
 * from the string table. Its last two keys are the same as in ColorProfileMap and
 * SecondaryConfigurationMap. The static constructor sets the static targetType that TargetType
 * returns.
 */
using System;

internal sealed partial class ConfigurationMap : BindingBase
{
    static ConfigurationMap()
    {
        targetType = typeof(ConfigurationTarget);
    }

    public override void RegisterMembers()
    {
        Register(StringTable.Get(244019795), ComponentKind.Property);
        Register(StringTable.Get(244019809), ComponentKind.Property);
        Register(StringTable.Get(243658334), ComponentKind.Property);
        Register(StringTable.Get(244019836), ComponentKind.Property);
        Register(StringTable.Get(244019720), ComponentKind.Property);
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
