internal sealed partial class EntityRegistrationA : RegistrationBase
{
    /// <summary>
    /// The static constructor runs once, before the first instance is created or any static member
    /// is accessed, so entityType is already set when GetEntityType runs.
    /// </summary>
    static EntityRegistrationA()
    {
        entityType = typeof(RecordTypeA);
    }

    public override void RegisterDefaults()
    {
        // Each call looks up a string by its numeric key and registers it with Standard mode. The
        // seven calls run in the order written.
        Register(ResourceLookup.GetString(1712996318), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712778691), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712490827), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712996303), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712567420), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712983625), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712996336), RegistrationMode.Standard);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetEntityType()
    {
        // Returns the RecordTypeA type stored by the static constructor.
        return entityType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetCatalogType()
    {
        // Both registration classes return TypeCatalog.DefaultType here.
        return TypeCatalog.DefaultType;
    }
}
