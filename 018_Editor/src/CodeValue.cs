internal partial struct CodeValue : IKey, System.IEquatable<CodeValue> {
	private readonly ushort code;

	private CodeValue(ushort code) {
		this.code = code;
	}

	public static readonly CodeValue Code1 = new CodeValue(16);

	public static readonly CodeValue Code2 = new CodeValue(32);

	public static readonly CodeValue Code3 = new CodeValue(25600);

	public static readonly CodeValue Code4 = new CodeValue(44800);

	public bool Equals(CodeValue other) {
		// Matches identical codes, and also treats any two values that both report IsUndefined as
		// equal even when their codes differ.
		return code == other.code || IsUndefined() && other.IsUndefined();
	}

	public override bool Equals(object obj) {
		if (Guard.IsNull(obj)) {
			return false;
		}
		// Objects of any other type yield false; a boxed CodeValue goes through the typed Equals
		// above.
		return obj is CodeValue && Equals((CodeValue)obj);
	}

	public override int GetHashCode() {
		return code.GetHashCode();
	}

	public static bool operator ==(CodeValue left, CodeValue right) {
		return left.Equals(right);
	}

	public static bool operator !=(CodeValue left, CodeValue right) {
		return !left.Equals(right);
	}
}
