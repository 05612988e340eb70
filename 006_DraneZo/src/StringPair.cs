/// <summary>
/// Immutable pair of strings with value equality: two pairs are equal when both strings match under
/// ordinal string.Equals, nulls included. GetHashCode combines the same two fields, so equal pairs
/// hash alike and the pair can serve as a dictionary key.
/// </summary>
internal sealed class StringPair {
	private readonly string primary;
	private readonly string secondary;
	public StringPair(string first, string second) {
		primary = first;
		secondary = second;
	}
	internal string GetPrimary() {
		return primary;
	}
	internal string GetSecondary() {
		return secondary;
	}
	public override bool Equals(object obj) {
		if((object)this == obj) {
			return true;
		}
		StringPair other = obj as StringPair;
		if(other == null) {
			return false;
		}
		return string.Equals(primary, other.primary) && string.Equals(secondary, other.secondary);
	}
	public override int GetHashCode() {
		int hash = 391;
		int primaryHash;
		if(primary != null)
			primaryHash = primary.GetHashCode();
		else
			primaryHash = 0;
		// A null string contributes 0, so a pair of two nulls hashes to 391 * 23 = 8993.
		int combined = (hash ^ primaryHash) * 23;
		int secondaryHash;
		if(secondary != null)
			secondaryHash = secondary.GetHashCode();
		else
			secondaryHash = 0;
		return combined ^ secondaryHash;
	}
}
