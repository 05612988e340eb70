internal sealed partial class StringSettingsRegistry : RegistrationBase
{
    /// <summary>
    /// ItemType returns the hwx type stored here.
    /// </summary>
    static StringSettingsRegistry() { dtzj = typeof(hwx); }

    public override void RegisterMappings()
    {
        // These are the same readable and writable pair that the other settings registries
        // register.
        anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
    }

    public override System.Type ItemType
    {
        get { return dtzj; }
    }

    protected override System.Type ContainerType
    {
        get { return HostObjectBinding.hdkType; }
    }
}
