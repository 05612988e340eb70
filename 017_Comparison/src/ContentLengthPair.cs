/*
 * Immutable pair of two values with value equality. Both values are set once, read through First()
 * and Second(), and compared and hashed with EqualityComparer<T>.Default, so pairs with equal
 * components behave as equal keys.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
internal sealed class ContentLengthPair<TFirst, TSecond>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TFirst first;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TSecond second;
    [DebuggerHidden]
    public ContentLengthPair(TFirst first, TSecond second)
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
        var other = obj as ContentLengthPair<TFirst, TSecond>;
        // The as cast yields null for any other type, so such arguments return false. The default
        // comparers accept null components.
        return (object)this == (object)other || other != null && EqualityComparer<TFirst>.Default.Equals(this.first, other.first) && EqualityComparer<TSecond>.Default.Equals(this.second, other.second);
    }
    [DebuggerHidden]
    public override int GetHashCode()
    {
        // Only the first hash is multiplied, so swapping the components usually changes the
        // result, and overflow wraps around.
        return (-1291928030 + EqualityComparer<TFirst>.Default.GetHashCode(this.first)) * -1521134295 + EqualityComparer<TSecond>.Default.GetHashCode(this.second);
    }
    [DebuggerHidden]
    public override string ToString()
    {
        return string.Format(null, "{{ <>h__TransparentIdentifier6 = {0}, contentLength = {1} }}", new object[] { this.first == null ? null : this.first.ToString(), this.second == null ? null : this.second.ToString() });
    }
}
