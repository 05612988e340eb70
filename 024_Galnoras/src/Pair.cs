using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Two values with equality and hashing over both, in order.
/// </summary>
internal sealed class Pair<T,A>
{
    public T First { get; }
    public A Second { get; }

    public Pair(T first, A second)
    {
        this.First = first;
        this.Second = second;
    }

    public override bool Equals(object obj)
    {
        var other = obj as Pair<T, A>;
        return other != null
            && EqualityComparer<T>.Default.Equals(First, other.First)
            && EqualityComparer<A>.Default.Equals(Second, other.Second);
    }

    public override int GetHashCode()
    {
        // Each step multiplies the previous hash before adding, so swapped values usually hash
        // differently.
        int hash = -1359976495;
        hash = -1521134295 * hash + EqualityComparer<T>.Default.GetHashCode(First);
        hash = -1521134295 * hash + EqualityComparer<A>.Default.GetHashCode(Second);
        return hash;
    }
}
