/*
 * Pair of CSS values compared component by component. Default comes from FromValue applied to
 * CssValue.Initial.
 */
using System;

internal partial struct NodePair : IEquatable<NodePair> {
    private readonly CssValue first;

    private readonly CssValue second;

    private NodePair(CssValue first, CssValue second) {
        this.first = first;
        this.second = second;
    }

    public static readonly NodePair Default = FromValue(CssValue.Initial);

    public bool Equals(NodePair other) {
        return first == other.first && second == other.second;
    }

    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }

        return obj is NodePair && Equals((NodePair)obj);
    }

    public override int GetHashCode() {
        // Multiplying first by 397 before the XOR keeps (a,b) and (b,a) from hashing alike in most
        // cases.
        return first.GetHashCode() * 397 ^ second.GetHashCode();
    }
}
