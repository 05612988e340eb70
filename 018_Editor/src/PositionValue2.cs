/// <summary>
/// Represents a "position" value as one of eight byte-coded variants, compared and hashed by that
/// byte alone. TryFromKeyword tests a keyword against five table strings in turn,
/// case-insensitively. Only Variant0 through Variant4 can come from it; the other three come only
/// from the static fields.
/// </summary>
internal struct PositionValue2 : IKeywordValue2, IKeywordValue, System.IEquatable<IKeywordValue2>, System.IEquatable<PositionValue2> {
	public const string Name = "position";

	/// <summary>
	/// Variant code from 0 to 7; it is the whole identity of the value.
	/// </summary>
	private readonly byte value;

	private PositionValue2(byte value) {
		this.value = value;
	}

	public static readonly PositionValue2 Variant0 = new PositionValue2(0);

	public static readonly PositionValue2 Variant1 = new PositionValue2(1);

	public static readonly PositionValue2 Variant2 = new PositionValue2(2);

	public static readonly PositionValue2 Variant3 = new PositionValue2(3);

	public static readonly PositionValue2 Variant4 = new PositionValue2(4);

	public static readonly PositionValue2 Variant5 = new PositionValue2(5);

	public static readonly PositionValue2 Variant6 = new PositionValue2(6);

	public static readonly PositionValue2 Variant7 = new PositionValue2(7);

	public bool Equals(PositionValue2 other) {
		return value == other.value;
	}

	public override bool Equals(object obj) {
		if (obj == null) {
			return false;
		}
		return obj is PositionValue2 && Equals((PositionValue2)obj);
	}

	public override int GetHashCode() {
		return value.GetHashCode();
	}

	public static bool operator ==(PositionValue2 left, PositionValue2 right) {
		return left.Equals(right);
	}

	public static bool operator !=(PositionValue2 left, PositionValue2 right) {
		return !left.Equals(right);
	}

	public static System.Nullable<PositionValue2> TryFromKeyword(string keyword) {
		// Checks run in order and the first match wins; OrdinalIgnoreCase ignores letter case but
		// applies no culture-specific rules.
		if (StringTable.Lookup(2080307578).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
			return new System.Nullable<PositionValue2>(Variant0);
		}
		if (StringTable.Lookup(2080307591).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
			return new System.Nullable<PositionValue2>(Variant1);
		}
		if (StringTable.Lookup(2080307606).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
			return new System.Nullable<PositionValue2>(Variant2);
		}
		if (StringTable.Lookup(2080307617).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
			return new System.Nullable<PositionValue2>(Variant3);
		}
		if (StringTable.Lookup(2080307629).Equals(keyword, System.StringComparison.OrdinalIgnoreCase)) {
			return new System.Nullable<PositionValue2>(Variant4);
		}
		// No match gives a Nullable without a value rather than any variant, so callers must check
		// HasValue.
		return default(System.Nullable<PositionValue2>);
	}
}
