/// <summary>
/// Mutable pair of a Name string and a Value string, nothing more.
/// </summary>
internal sealed class MetadataEntry {
    internal string Name;
    internal string Value;
    public MetadataEntry() : base() {
    }
}
