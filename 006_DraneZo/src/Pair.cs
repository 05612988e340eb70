using System;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// Immutable two-value holder with value equality on both parts.
/// </summary>
internal sealed class Pair<T0, T1>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T0 first;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T1 second;

    [DebuggerHidden]
    public Pair(T0 first, T1 second)
    {
        this.first = first;
        this.second = second;
    }

    internal T0 GetFirst()
    {
        return first;
    }

    internal T1 GetSecond()
    {
        return second;
    }

    [DebuggerHidden]
    public override bool Equals(object obj)
    {
        Pair<T0, T1> other = obj as Pair<T0, T1>;
        // A reference-equal pair returns true before the per-element comparison.
        if ((object)this == (object)other)
        {
            return true;
        }
        return other != null
            && EqualityComparer<T0>.Default.Equals(first, other.first)
            && EqualityComparer<T1>.Default.Equals(second, other.second);
    }

    [DebuggerHidden]
    public override int GetHashCode()
    {
        // Combines the two element hashes so that swapped values usually hash differently; null
        // elements go through the default comparer.
        int hash = (1252908647 + EqualityComparer<T0>.Default.GetHashCode(first)) * -1521134295;
        return hash + EqualityComparer<T1>.Default.GetHashCode(second);
    }

    [DebuggerHidden]
    public override string ToString()
    {
        IFormatProvider provider = null;
        string format = StringDecoder2.GetString(1580705097);
        object[] args = new object[2];
        // Null elements are passed as null to the format.
        args[0] = first != null ? first.ToString() : null;
        args[1] = second != null ? second.ToString() : null;
        return string.Format(provider, format, args);
    }
}
