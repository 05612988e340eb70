/// <summary>
/// Registers three resource-named entries with full mapping for ProviderModel. The last two use the
/// same resource ids as the decoder and encoder registrars. The default type comes from
/// DefaultTypeHolder.
/// </summary>
internal sealed class ProviderRegistrar : RegistrarBase {
    private static readonly System.Type targetType;
    static ProviderRegistrar() {
        targetType = typeof(ProviderModel);
    }
    public override void RegisterEntries() {
        Register(ResourceStrings.GetString(1901286203), MappingKind.Full);
        Register(ResourceStrings.GetString(1901918798), MappingKind.Full);
        Register(ResourceStrings.GetString(1901249376), MappingKind.Full);
    }
    public override System.Type GetTargetType() {
        return targetType;
    }
    protected override System.Type GetDefaultType() {
        return DefaultTypeHolder.DefaultType;
    }
}
