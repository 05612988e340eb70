internal sealed partial class CachedEntityRegistration : RegistrationBase {
    /// <summary>
    /// The static constructor sets the shared entityType field before any member of this class is
    /// first used, so GetEntityType returns the CachedEntity type.
    /// </summary>
    static CachedEntityRegistration() {
        entityType = typeof(CachedEntity);
    }

    /// <summary>
    /// Adds four members, each named by a string fetched from StringTable by its key, and gives
    /// each one ReadWrite access.
    /// </summary>
    public override void RegisterDefaults() {
        AddMember(StringTable.GetString(-319907792), AccessLevel.ReadWrite);
        AddMember(StringTable.GetString(-319932854), AccessLevel.ReadWrite);
        AddMember(StringTable.GetString(-320096325), AccessLevel.ReadWrite);
        AddMember(StringTable.GetString(-320488149), AccessLevel.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetEntityType() {
        return entityType;
    }

    /// <summary>
    /// The fallback type is HostObjectBinding.hdkType, not the entityType that GetEntityType
    /// returns.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetFallbackType() {
        return HostObjectBinding.hdkType;
    }
}
