/*
 * Describes SecondaryConfigurationTarget to the script-object binder by registering three
 * properties, named from the string table. Its last two keys are shared with ColorProfileMap and
 * ConfigurationMap.
 */
using System;

internal sealed partial class SecondaryConfigurationMap : BindingBase
{
    static SecondaryConfigurationMap()
    {
        targetType = typeof(SecondaryConfigurationTarget);
    }

    public override void RegisterMembers()
    {
        Register(StringTable.Get(244007613), ComponentKind.Property);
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
