/*
 * Defines a type registrar whose target type is TargetTypeA and whose base type is
 * TypeCatalog.DefaultBaseType.
 */
using System;

internal sealed class TypeMapRegistrar : TypeRegistrarBase
{
    private static readonly Type targetType;

    static TypeMapRegistrar()
    {
        targetType = typeof(TargetTypeA);
    }

    public override void RegisterDefaults()
    {
        // Registers the same two singleton keys as AltTypeMapRegistrar, so these two registrars
        // differ only in target type.
        RegisterType(StringLookup.Get(1446771413), LifetimeKind.Singleton);
        RegisterType(StringLookup.Get(1446284546), LifetimeKind.Singleton);
    }

    public override Type GetTargetType()
    {
        return targetType;
    }

    protected override Type GetBaseType()
    {
        return TypeCatalog.DefaultBaseType;
    }
}
