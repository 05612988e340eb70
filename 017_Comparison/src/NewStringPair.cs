/*
 * Immutable pair with value equality. The constructor stores both values, First() and Second()
 * return them, and equality and hashing use the default comparer for each component, so equal
 * contents give equal pairs and hashes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
internal sealed class NewStringPair<TFirst, TSecond>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TFirst first;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TSecond second;
    [DebuggerHidden]
    public NewStringPair(TFirst first, TSecond second)
    {
        this.first = first;
        this.second = second;
    }
    public TFirst First()
    {
        return first;
    }
    public TSecond Second()
    {
        return second;
    }
    [DebuggerHidden]
    public override bool Equals(object obj)
    {
        var other = obj as NewStringPair<TFirst, TSecond>;
        // The reference check handles self-comparison. The as cast rejects null and other types,
        // including pairs with different type arguments.
        return (object)this == (object)other || other != null && EqualityComparer<TFirst>.Default.Equals(this.first, other.first) && EqualityComparer<TSecond>.Default.Equals(this.second, other.second);
    }
    [DebuggerHidden]
    public override int GetHashCode()
    {
        return (409813777 + EqualityComparer<TFirst>.Default.GetHashCode(this.first)) * -1521134295 + EqualityComparer<TSecond>.Default.GetHashCode(this.second);
    }
    [DebuggerHidden]
    public override string ToString()
    {
        // A null component renders as an empty string. For first "p" and second "q", the output is
        // "{ <>h__TransparentIdentifier16 = p, newString = q }".
        return string.Format(null, "{{ <>h__TransparentIdentifier16 = {0}, newString = {1} }}", new object[] { this.first == null ? null : this.first.ToString(), this.second == null ? null : this.second.ToString() });
    }
}
