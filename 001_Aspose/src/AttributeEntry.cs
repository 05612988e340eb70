/// <summary>
/// Holds one key and value pair; both strings are stored exactly as passed, null included.
/// </summary>
internal sealed class AttributeEntry {
    internal string Key;
    internal string Value;
    internal AttributeEntry(string key, string value) {
        Key = key;
        Value = value;
    }
}
