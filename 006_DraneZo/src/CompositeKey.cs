/// <summary>
/// Pairs two comparable values into a value-type key: keys are equal when both parts are equal, and
/// the hash is the primary hash times 397 XOR the secondary hash.
/// </summary>
internal struct CompositeKey : System.IEquatable<CompositeKey> {
    public ComparableValue Primary;
    public ComparableValue Secondary;
    public CompositeKey(CompositeKey other) {
        Primary = other.Primary;
        Secondary = other.Secondary;
    }
    public bool Equals(CompositeKey other) {
        return Primary.Equals(other.Primary) && Secondary.Equals(other.Secondary);
    }
    public override int GetHashCode() {
        return Primary.GetHashCode() * 397 ^ Secondary.GetHashCode();
    }
}
