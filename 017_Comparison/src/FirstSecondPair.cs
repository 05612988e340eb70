/*
 * Immutable pair with value equality. First() and Second() return the values stored by the
 * constructor, and Equals and GetHashCode both go through EqualityComparer<T>.Default for each
 * component.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
internal sealed class FirstSecondPair<TFirst, TSecond>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TFirst first;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TSecond second;
    [DebuggerHidden]
    public FirstSecondPair(TFirst first, TSecond second)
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
        var other = obj as FirstSecondPair<TFirst, TSecond>;
        // A reference-equal argument returns true at once. A null argument or one of another type
        // returns false, because the as cast gives null.
        return (object)this == (object)other || other != null && EqualityComparer<TFirst>.Default.Equals(this.first, other.first) && EqualityComparer<TSecond>.Default.Equals(this.second, other.second);
    }
    [DebuggerHidden]
    public override int GetHashCode()
    {
        return (-1577654097 + EqualityComparer<TFirst>.Default.GetHashCode(this.first)) * -1521134295 + EqualityComparer<TSecond>.Default.GetHashCode(this.second);
    }
    [DebuggerHidden]
    public override string ToString()
    {
        // Doubled braces print as literal braces, and a null component prints as an empty string.
        // For first "x" and second 3, the output is "{ <>h__TransparentIdentifier9 = x, spanEndTag
        // = 3 }".
        return string.Format(null, "{{ <>h__TransparentIdentifier9 = {0}, spanEndTag = {1} }}", new object[] { this.first == null ? null : this.first.ToString(), this.second == null ? null : this.second.ToString() });
    }
}
