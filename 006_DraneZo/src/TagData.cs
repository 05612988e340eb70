/// <summary>
/// Pairs a 16-bit tag with a byte payload, which is null until set.
/// </summary>
internal sealed class TagData {
    public ushort Tag;
    public byte[] Data;

    public TagData() { }
}
