/*
 * Registers four StringTable-named descriptors for TypedElement, each with RegistrationKind.All,
 * and reports HostObjectBridge.objectType as the fallback type. The last two keys match the pair
 * PropertyMapRegistrar registers for ProfileType. The static constructor fixes mappedType before
 * TargetType can be called on an instance.
 */
using System;
using System.Linq;

internal sealed partial class TypedBindingMap : TypeRegistrationBase
{
    public override void RegisterDescriptors()
    {
        base.crpy(StringTable.zlf(-881738389), RegistrationKind.All);
        base.crpy(StringTable.zlf(-881736985), RegistrationKind.All);
        base.crpy(StringTable.zlf(-880829839), RegistrationKind.All);
        base.crpy(StringTable.zlf(-881743377), RegistrationKind.All);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type TargetType()
    {
        return TypedBindingMap.mappedType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type FallbackType()
    {
        return HostObjectBridge.objectType;
    }

    public TypedBindingMap()
    {
    }

    static TypedBindingMap()
    {
        TypedBindingMap.mappedType = typeof(TypedElement);
    }
}
