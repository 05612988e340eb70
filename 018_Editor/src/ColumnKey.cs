/// <summary>
/// An int value tagged with a kind byte, where Equals, the == and != operators and the hash code
/// all look only at the value, so keys that differ only in kind count as equal; the value can be
/// changed after creation, which also changes the hash.
/// </summary>
internal struct ColumnKey {
    private int value;
    private readonly byte kind;
    public ColumnKey(int value, byte kind) {
        this.value = value;
        this.kind = kind;
    }
    public int Value() {
        return value;
    }
    public void Value(int newValue) {
        value = newValue;
    }
    public byte Kind() {
        return kind;
    }
    public override bool Equals(object obj) {
        if (obj is ColumnKey) {
            ColumnKey other = (ColumnKey)obj;
            return IsSameValue(other);
        }
        return false;
    }
    public bool IsSameValue(ColumnKey other) {
        return other.Value() == Value();
    }
    public static bool operator ==(ColumnKey left, ColumnKey right) {
        return left.IsSameValue(right);
    }
    public static bool operator !=(ColumnKey left, ColumnKey right) {
        return !(left == right);
    }
    public override int GetHashCode() {
        return Value().GetHashCode();
    }
    public override string ToString() {
        return Value().ToString();
    }
}
