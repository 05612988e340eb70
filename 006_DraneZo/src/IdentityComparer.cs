/*
 * Compares items by reference and hashes them with the runtime identity hash, ignoring any
 * overridden Equals or GetHashCode.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
internal sealed class IdentityComparer<T> : IEqualityComparer<T>
{
    public bool Equals(T x, T y)
    {
        return (object)x == (object)y;
    }
    public int GetHashCode(T obj)
    {
        return RuntimeHelpers.GetHashCode(obj);
    }
}
