/// <summary>
/// Byte-backed key type whose private constructor limits named values to First, Second and Third,
/// holding 0 to 2; default(ThreeStateValue) also holds 0 and equals First. Equality, both operators
/// and the hash code all depend only on that byte, so equal values always hash alike, and
/// Equals(object) returns false for null or any other type.
/// </summary>
internal struct ThreeStateValue : IKey, System.IEquatable<ThreeStateValue>
{
    private readonly byte value;
    private ThreeStateValue(byte value) {
        this.value = value;
    }
    public static readonly ThreeStateValue First = new ThreeStateValue(0);
    public static readonly ThreeStateValue Second = new ThreeStateValue(1);
    public static readonly ThreeStateValue Third = new ThreeStateValue(2);
    public bool Equals(ThreeStateValue other) {
        return value == other.value;
    }
    public static bool operator ==(ThreeStateValue left, ThreeStateValue right) {
        return left.Equals(right);
    }
    public static bool operator !=(ThreeStateValue left, ThreeStateValue right) {
        return !left.Equals(right);
    }
    public override bool Equals(object obj) {
        if (Guard.IsNull(obj) || !(obj is ThreeStateValue)) {
            return false;
        }
        return Equals((ThreeStateValue)obj);
    }
    public override int GetHashCode() {
        return value.GetHashCode();
    }
}
