/// <summary>
/// Immutable pairing of a name string with a value string.
/// </summary>
internal sealed class NamePair2 {
    internal readonly string name;
    internal readonly string value;
    internal NamePair2(string name, string value) {
        this.name = name;
        this.value = value;
    }
}
