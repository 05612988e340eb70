/// <summary>
/// Registers five resource-named entries with full mapping for EncoderModel. The last two use the
/// same resource ids as DecoderRegistrar and ProviderRegistrar. The default type comes from
/// DefaultTypeHolder.
/// </summary>
internal sealed class EncoderRegistrar : RegistrarBase {
    private static readonly System.Type targetType;
    static EncoderRegistrar() {
        targetType = typeof(EncoderModel);
    }
    public override void RegisterEntries() {
        Register(ResourceStrings.GetString(1901251620), MappingKind.Full);
        Register(ResourceStrings.GetString(1901672369), MappingKind.Full);
        Register(ResourceStrings.GetString(1901714301), MappingKind.Full);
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
