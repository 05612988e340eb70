/// <summary>
/// A ztb holding an array of ushort keys and an array of ahv values.
/// </summary>
internal sealed class ValueTable : ztb {
    public ushort[] Keys;
    public ahv[] Values;
}
