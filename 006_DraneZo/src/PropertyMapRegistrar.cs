/*
 * Registers two StringTable-named descriptors for ProfileType with RegistrationKind.All and
 * reports HostObjectBridge.objectType as the fallback type. The static constructor sets mappedType
 * before any instance can call TargetType. Both keys are also the last two that TypedBindingMap
 * registers.
 */
using System;
using System.Linq;

internal sealed partial class PropertyMapRegistrar : TypeRegistrationBase
{
    public override void RegisterDescriptors()
    {
        base.crpy(StringTable.zlf(-880829839), RegistrationKind.All);
        base.crpy(StringTable.zlf(-881743377), RegistrationKind.All);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type TargetType()
    {
        return PropertyMapRegistrar.mappedType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type FallbackType()
    {
        return HostObjectBridge.objectType;
    }

    public PropertyMapRegistrar()
    {
    }

    static PropertyMapRegistrar()
    {
        PropertyMapRegistrar.mappedType = typeof(ProfileType);
    }
}
