/*
 * Mutable two-value holder; ToTuple copies the current values into a new Tuple, so later SetFirst
 * or SetSecond calls don't change a tuple already returned.
 */
using System;

internal sealed class Pair2<T0, T1>
{
    private T0 Val1;
    private T1 Val2;
    public Pair2(T0 first, T1 second)
    {
        SetFirst(first);SetSecond(second);
    }

    internal T0 GetFirst()
    {
        Pair2<T0, T1> myTuple = this;
        return myTuple.Val1;
    }

    internal void SetFirst(T0 value)
    {
        this.Val1 = value;
    }

    internal T1 GetSecond()
    {
        Pair2<T0, T1> myTuple = this;
        return myTuple.Val2;
    }

    internal void SetSecond(T1 value)
    {
        this.Val2 = value;
    }

    public Tuple<T0, T1> ToTuple()
    {
        return new Tuple<T0, T1>(GetFirst(), GetSecond());
    }
}
