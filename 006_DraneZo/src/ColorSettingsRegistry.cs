internal sealed partial class ColorSettingsRegistry : RegistrationBase
{
    /// <summary>
    /// The static constructor sets the type that ItemType returns before any instance is created.
    /// </summary>
    static ColorSettingsRegistry() { dtzk = typeof(bat); }

    public override void RegisterMappings()
    {
        // Both names are registered as readable and writable.
        anfa(StringTable.xlq(-320487504), AccessLevel.ReadWrite);
        anfa(StringTable.xlq(-320148252), AccessLevel.ReadWrite);
    }

    public override System.Type ItemType
    {
        get { return dtzk; }
    }

    protected override System.Type ContainerType
    {
        get { return HostObjectBinding.hdkType; }
    }
}
