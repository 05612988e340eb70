/// <summary>
/// Registers two resource-named entries with full mapping for DecoderModel. When no other type
/// applies, it falls back to the shared default type held by DefaultTypeHolder.
/// </summary>
internal sealed class DecoderRegistrar : RegistrarBase {
    private static readonly System.Type targetType;
    static DecoderRegistrar() {
        targetType = typeof(DecoderModel);
    }
    public override void RegisterEntries() {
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
