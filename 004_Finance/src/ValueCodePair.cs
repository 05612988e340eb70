/// <summary>
/// Pairs an integer value with a read-only byte code, but Equals, ==, the hash code and ToString
/// use only the value. Two pairs that differ only in code therefore compare equal and share a hash.
/// SetValue changes both the value and the hash, so a pair should not be changed while it serves as
/// a key.
/// </summary>
internal struct ValueCodePair {
    private int value;
    private readonly byte code;
    public ValueCodePair(int value, byte code) : this() {
        SetValue(value);
        this.code = code;
    }
    [TagAttribute]
    public int GetValue() {
        return value;
    }
    public void SetValue(int value) {
        this.value = value;
    }
    [TagAttribute]
    public byte GetCode() {
        return code;
    }
    public override bool Equals(object obj) {
        if (obj is ValueCodePair) {
            ValueCodePair other = (ValueCodePair)obj;
            return IsSameKey(other);
        }
        return false;
    }
    public bool IsSameKey(ValueCodePair other) {
        return other.GetValue() == GetValue();
    }
    public static bool operator ==(ValueCodePair left, ValueCodePair right) {
        return left.IsSameKey(right);
    }
    public static bool operator !=(ValueCodePair left, ValueCodePair right) {
        return !(left == right);
    }
    public override int GetHashCode() {
        return GetValue().GetHashCode();
    }
    public override string ToString() {
        return GetValue().ToString();
    }
}
