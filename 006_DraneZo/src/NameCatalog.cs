/// <summary>
/// Holds an immutable pair of strings; a default NamePair has both fields null.
/// </summary>
internal sealed class NameCatalog {
	internal struct NamePair {
		internal readonly string First;
		internal readonly string Second;
		internal NamePair(string first, string second) {
			First = first;
			Second = second;
		}
	}
}
