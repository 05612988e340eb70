/// <summary>
/// Initialize applies the decimal separator override, and each new instance is passed to
/// RegisterSelf.
/// </summary>
internal sealed class ModuleBootstrap : DynamicMemberBase
{
    public ModuleBootstrap()
    {
        RegisterSelf(this);
    }

    protected static void RegisterSelf(ModuleBootstrap instance)
    {
    }

    public static void Initialize()
    {
        DecimalSeparatorOverride.OverrideDecimalSeparator();
    }
}
