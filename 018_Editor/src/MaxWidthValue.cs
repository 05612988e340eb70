/// <summary>
/// Holds a "max-width" value: either a kind code with an empty length, or kind 1 with a CssValue
/// length. Equality and hashing read both fields, so two values match only when kind and length
/// agree.
/// </summary>
internal struct MaxWidthValue : IAnchorToken, IKeywordValue2, IKeywordValue, System.IEquatable<IKeywordValue2>, System.IEquatable<MaxWidthValue> {
	public const string Name = "max-width";

	private readonly byte kind;

	private readonly CssValue length;

	private MaxWidthValue(byte kind) {
		this.kind = kind;
		// Non-length kinds keep CssValue.Empty here, so they differ from one another only by kind.
		length = CssValue.Empty;
	}

	private MaxWidthValue(CssValue length) {
		// Kind 1 marks a value that carries a length; none of the static instances use it.
		kind = 1;
		this.length = length;
	}

	public static readonly MaxWidthValue Kind0 = new MaxWidthValue((byte)0);

	public static readonly MaxWidthValue Kind2 = new MaxWidthValue((byte)2);

	public static readonly MaxWidthValue Kind3 = new MaxWidthValue((byte)3);

	public static readonly MaxWidthValue Kind4 = new MaxWidthValue((byte)4);

	public bool Equals(MaxWidthValue other) {
		return kind == other.kind && length == other.length;
	}

	public override bool Equals(object obj) {
		if (obj == null) {
			return false;
		}
		return obj is MaxWidthValue && Equals((MaxWidthValue)obj);
	}

	public override int GetHashCode() {
		// Mixes kind into the hash; for Kind2, 2 * 397 = 794 is XORed with the length's hash.
		return kind.GetHashCode() * 397 ^ length.GetHashCode();
	}

	public static bool operator ==(MaxWidthValue left, MaxWidthValue right) {
		return left.Equals(right);
	}

	public static bool operator !=(MaxWidthValue left, MaxWidthValue right) {
		return !left.Equals(right);
	}
}
