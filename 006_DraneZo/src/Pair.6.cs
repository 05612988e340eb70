/*
 * Immutable two-value holder with value equality: Equals, GetHashCode and ToString each combine
 * both components, using the default equality comparers for the first two.
 */
using System;
using System.Collections.Generic;


internal sealed class Pair<T0, T1>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly T0 first;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly T1 second;

    [System.Diagnostics.DebuggerHidden]
    public Pair(T0 first, T1 second)
    {
        this.first = first;
        this.second = second;
    }

    public T0 GetFirst()
    {
        return this.first;
    }

    public T1 GetSecond()
    {
        return this.second;
    }

    [System.Diagnostics.DebuggerHidden]
    public override bool Equals(object value)
    {
        // The reference check returns true for the same instance. Otherwise a null or differently
        // typed argument fails the as-cast and compares unequal.
        Pair<T0, T1> pair = value as Pair<T0, T1>;
        return (object)this == (object)pair || (pair != null && EqualityComparer<T0>.Default.Equals(this.first, pair.first) && EqualityComparer<T1>.Default.Equals(this.second, pair.second));
    }

    [System.Diagnostics.DebuggerHidden]
    public override int GetHashCode()
    {
        // Mixes the two component hashes with fixed constants, so swapped values generally hash
        // differently. Null components hash through the default comparer without throwing.
        return (1252908647 + EqualityComparer<T0>.Default.GetHashCode(this.first)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(this.second);
    }

    [System.Diagnostics.DebuggerHidden]
    public override string ToString()
    {
        // A null component is passed as null, which string.Format renders as an empty string.
        return string.Format((IFormatProvider)null, StringTable.agcb(1671161199), new object[2]
        {
                (this.first != null) ? this.first.ToString() : null,
                (this.second != null) ? this.second.ToString() : null
        });
    }
}
