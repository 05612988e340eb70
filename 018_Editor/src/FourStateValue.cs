/// <summary>
/// Byte-backed value type whose private constructor limits named values to First through Fourth,
/// holding 0 to 3; default(FourStateValue) also holds 0 and so equals First. Equality, hashing and
/// both operators compare only that byte, Equals(object) accepts nothing but a boxed
/// FourStateValue, and the explicit byte conversion returns the raw number, so Third converts to 2.
/// </summary>
internal struct FourStateValue : IFourStateValue, System.IEquatable<IFourStateValue>, System.IEquatable<FourStateValue>
{
    private readonly byte value;
    private FourStateValue(byte value) {
        this.value = value;
    }
    public static readonly FourStateValue First = new FourStateValue(0);
    public static readonly FourStateValue Second = new FourStateValue(1);
    public static readonly FourStateValue Third = new FourStateValue(2);
    public static readonly FourStateValue Fourth = new FourStateValue(3);

    public static explicit operator byte(FourStateValue state) {
        return state.value;
    }
    public bool Equals(FourStateValue other) {
        return value == other.value;
    }
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        return obj is FourStateValue && Equals((FourStateValue)obj);
    }
    public override int GetHashCode() {
        return value.GetHashCode();
    }
    public static bool operator ==(FourStateValue left, FourStateValue right) {
        return left.Equals(right);
    }
    public static bool operator !=(FourStateValue left, FourStateValue right) {
        return !left.Equals(right);
    }
}
