/*
 * Compares values of an IEquatable type: the same reference, including two nulls, counts as equal,
 * a single null counts as unequal, and null hashes to zero.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class EquatableComparer<T> : IEqualityComparer<T> where T : IEquatable<T>
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool Equals(T a, T b)
    {
        if ((object)a == (object)b) return true;
        // Reached only when the references differ, so at most one side can be null here.
        if ((object)a == null || (object)b == null) return false;
        return a.Equals(b);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public int GetHashCode(T a)
    {
        if ((object)a == null) return 0;
        return a.GetHashCode();
    }
}
