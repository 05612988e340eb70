/*
 * Two entity maps that each tie one entity type to five property registrations and to the proxy
 * type kept in TypeRegistry. Both follow the same pattern: a static constructor fixes the mapped
 * type, RegisterMembers resolves each member key through KeyLookup.Get, and ProxyType returns the
 * registry default.
 */
using System;

internal sealed class PrimaryEntityMap : EntityMap
{
    private static readonly Type mappedType;

    /// <summary>
    /// The static constructor runs once per class, so MappedType returns the same Type object for
    /// every instance.
    /// </summary>
    static PrimaryEntityMap()
    {
        mappedType = typeof(PrimaryEntity);
    }

    public override void RegisterMembers()
    {
        // The last two keys here are the same values that SecondaryEntityMap registers.
        RegisterMember(KeyLookup.Get(-1029026563), RegistrationKind.Property);
        RegisterMember(KeyLookup.Get(-1029026578), RegistrationKind.Property);
        RegisterMember(KeyLookup.Get(-1029026019), RegistrationKind.Property);
        RegisterMember(KeyLookup.Get(-1029553706), RegistrationKind.Property);
        RegisterMember(KeyLookup.Get(-1029025061), RegistrationKind.Property);
    }

    public override Type MappedType
    {
        get { return mappedType; }
    }

    protected override Type ProxyType
    {
        get { return TypeRegistry.DefaultProxyType; }
    }
}

internal sealed class SecondaryEntityMap : EntityMap
{
    private static readonly Type mappedType;

    static SecondaryEntityMap()
    {
        mappedType = typeof(SecondaryEntity);
    }

    public override void RegisterMembers()
    {
        // Only the first three keys differ from PrimaryEntityMap; the last two are shared with it.
        RegisterMember(KeyLookup.Get(-1029239479), RegistrationKind.Property);
        RegisterMember(KeyLookup.Get(-1029479554), RegistrationKind.Property);
        RegisterMember(KeyLookup.Get(-1029599544), RegistrationKind.Property);
        RegisterMember(KeyLookup.Get(-1029553706), RegistrationKind.Property);
        RegisterMember(KeyLookup.Get(-1029025061), RegistrationKind.Property);
    }

    public override Type MappedType
    {
        get { return mappedType; }
    }

    protected override Type ProxyType
    {
        get { return TypeRegistry.DefaultProxyType; }
    }
}
