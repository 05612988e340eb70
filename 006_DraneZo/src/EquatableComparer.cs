/*
 * Equality comparer for IEquatable types: it returns true at once for the same reference, false
 * when only one side is null, and hashes null to zero. Otherwise it defers to the type's own
 * Equals and GetHashCode.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class EquatableComparer<T> : IEqualityComparer<T> where T : IEquatable<T>
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool Equals(T x, T y)
    {
        if ((object)x == (object)y)
            return true;

        if ((object)x == null || (object)y == null)
            return false;

        return x.Equals(y);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public int GetHashCode(T obj)
    {
        if ((object)obj == null)
            return 0;

        return obj.GetHashCode();
    }
}
