internal sealed partial class SessionSettingsRegistry : RegistrationBase
{
    /// <summary>
    /// ItemType returns this nsf type, which the static constructor sets before any use.
    /// </summary>
    static SessionSettingsRegistry() { dszx = typeof(nsf); }

    public override void RegisterMappings()
    {
        // All six names are readable and writable; the last two are the pair also registered by
        // the default, string, extended and function-call registries.
        anfa(StringTable.xlq(-320145369), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320144234), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320145367), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320144251), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
    }

    public override System.Type ItemType
    {
        get { return dszx; }
    }

    protected override System.Type ContainerType
    {
        get { return HostObjectBinding.hdkType; }
    }
}
