/*
 * Value type pairing two bytes, compared field by field; Empty holds two zeros.
 */
using System;

internal struct BytePair : IValueType, IPairValue, IEquatable<IPairValue>, IEquatable<BytePair> {
    private readonly byte first;

    private readonly byte second;

    private BytePair(byte first, byte second) {
        this.first = first;
        this.second = second;
    }

    public static readonly BytePair Empty = new BytePair(0, 0);

    public bool Equals(IPairValue other) {
        // Only a BytePair can match here; any other IPairValue implementation compares unequal.
        return other is BytePair && Equals((BytePair)(object)other);
    }

    public bool Equals(BytePair other) {
        return first == other.first && second == other.second;
    }

    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }

        return obj is BytePair && Equals((BytePair)obj);
    }

    public override int GetHashCode() {
        // Multiplying second by 397 before the XOR keeps swapped pairs apart: (1,2) hashes to
        // 2*397^1 = 795, while (2,1) hashes to 1*397^2 = 399.
        return second.GetHashCode() * 397 ^ first.GetHashCode();
    }
}
