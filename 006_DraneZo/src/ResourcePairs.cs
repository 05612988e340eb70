/// <summary>
/// Holds ResourcePair, a key/value pair of strings set once through its constructor.
/// </summary>
internal sealed class ResourcePairs {
    internal struct ResourcePair {
        internal readonly string Key;
        internal readonly string Value;

        internal ResourcePair(string key, string value) {
            Key = key;
            Value = value;
        }
    }
}
