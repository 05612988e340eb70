/*
 * Key struct wrapping one ValueHandle2. Equality and hashing come entirely from that handle, and
 * both operators route through Equals.
 */
using System;

internal struct Handle : IKey, IEquatable<Handle> {
    private readonly ValueHandle2 value;

    /// <summary>
    /// Never assigned, so it equals default(Handle).
    /// </summary>
    public static readonly Handle Default;

    private Handle(ValueHandle2 value) {
        this.value = value;
    }

    static Handle() {
    }

    public bool Equals(Handle other) {
        return value == other.value;
    }

    public override bool Equals(object obj) {
        if (Guard.IsNull(obj)) {
            return false;
        }

        return obj is Handle && Equals((Handle)obj);
    }

    public static bool operator ==(Handle left, Handle right) {
        return left.Equals(right);
    }

    public static bool operator !=(Handle left, Handle right) {
        return !left.Equals(right);
    }

    public override int GetHashCode() {
        return value.GetHashCode();
    }
}
