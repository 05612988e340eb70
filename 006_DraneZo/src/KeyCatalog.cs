/// <summary>
/// Holds an immutable key/value string pair; a default KeyPair has both fields null.
/// </summary>
internal sealed class KeyCatalog {
	internal struct KeyPair {
		internal readonly string Key;
		internal readonly string Value;
		internal KeyPair(string key, string value) {
			Key = key;
			Value = value;
		}
	}
}
