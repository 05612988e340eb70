/*
 * Wraps one CssValue. Equality, hashing and both operators delegate to it, so two handles are
 * equal exactly when their values are.
 */
using System;
using GalnoRas.Editor;

internal struct ValueHandle : System.IEquatable<ValueHandle>
{
    private readonly CssValue value;

    private ValueHandle(CssValue value)
    {
        this.value = value;
    }

    /// <summary>
    /// Wraps CssValue.Initial. default(ValueHandle) holds default(CssValue) instead, which need not
    /// equal this.
    /// </summary>
    public static readonly ValueHandle Default = new ValueHandle(CssValue.Initial);

    public bool Equals(ValueHandle other) { return value.Equals(other.value); }

    public override bool Equals(object obj)
    {
        if (obj == null) { return false; }

        return (obj is ValueHandle) && Equals((ValueHandle)obj);
    }

    public override int GetHashCode() { return value.GetHashCode(); }

    public static bool operator ==(ValueHandle left, ValueHandle right) { return left.Equals(right); }

    public static bool operator !=(ValueHandle left, ValueHandle right) { return !left.Equals(right); }
}
