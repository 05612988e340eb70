/// <summary>
/// Configures a TextNodeBase with fixed constructor arguments and a constant opacity of 122.
/// </summary>
internal sealed class DefaultCodeProvider : TextNodeBase {
    public DefaultCodeProvider() : base(1, StringTable.GetString2(-231454602), 16616) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override byte GetOpacity() {
        return 122;
    }
}
