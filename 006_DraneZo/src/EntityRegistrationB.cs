internal sealed partial class EntityRegistrationB : RegistrationBase
{
    /// <summary>
    /// As in EntityRegistrationA, the static constructor runs once before the class is first used,
    /// so recordType holds RecordTypeB before GetEntityType reads it.
    /// </summary>
    static EntityRegistrationB()
    {
        recordType = typeof(RecordTypeB);
    }

    public override void RegisterDefaults()
    {
        // Nineteen strings are looked up by numeric key and each is registered with Standard mode,
        // in the order written. Every call passes the same mode, so only the looked-up string
        // differs between entries.
        Register(ResourceLookup.GetString(1712983567), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1713301417), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712983600), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712983590), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712983835), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712983753), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712983802), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712983784), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712983701), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712983686), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712983720), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712983902), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712983877), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712983816), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712410356), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712763307), RegistrationMode.Standard);
        // These two keys are the same ones EntityRegistrationA registers, so both classes register
        // the same looked-up strings for them.
        Register(ResourceLookup.GetString(1712567420), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712983625), RegistrationMode.Standard);
        Register(ResourceLookup.GetString(1712983925), RegistrationMode.Standard);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetEntityType()
    {
        // Returns recordType, the field this class fills in its static constructor, not the
        // entityType field that EntityRegistrationA reads.
        return recordType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetCatalogType()
    {
        // Returns the same catalog type as EntityRegistrationA.
        return TypeCatalog.DefaultType;
    }
}
