/*
 * Registers three StringTable-named descriptors for FormControl, each with RegistrationKind.All,
 * and reports HostObjectBridge.objectType as the fallback type.
 */
using System;
using System.Linq;

internal sealed partial class ControlMap : TypeRegistrationBase
{
    public override void RegisterDescriptors()
    {
        base.crpy(StringTable.zlf(-881742984), RegistrationKind.All);
        base.crpy(StringTable.zlf(-881743029), RegistrationKind.All);
        base.crpy(StringTable.zlf(-881743016), RegistrationKind.All);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type TargetType()
    {
        return ControlMap.mappedType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type FallbackType()
    {
        return HostObjectBridge.objectType;
    }

    public ControlMap()
    {
    }

    /// <summary>
    /// Runs before any instance exists, so mappedType is already set by the time an instance can
    /// call TargetType.
    /// </summary>
    static ControlMap()
    {
        ControlMap.mappedType = typeof(FormControl);
    }
}
