/*
 * Defines a type registrar whose target type is TargetTypeB, registering two singleton entries
 * keyed by StringLookup values, with TypeCatalog.DefaultBaseType as its base type.
 */
using System;

internal sealed class AltTypeMapRegistrar : TypeRegistrarBase
{
    private static readonly Type targetType;

    /// <summary>
    /// The target is set once when the class is first used, so every instance returns the same
    /// Type.
    /// </summary>
    static AltTypeMapRegistrar()
    {
        targetType = typeof(TargetTypeB);
    }

    public override void RegisterDefaults()
    {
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
