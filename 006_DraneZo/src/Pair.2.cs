/*
 * A mutable holder for two values of independent types. The constructor goes through the setters,
 * and ToTuple builds a Tuple from the current values.
 */
using System;

internal sealed class Pair<T0, T1>
{
    private T0 first;

    private T1 second;

    public Pair(T0 val0, T1 val1)
    {
        SetFirst(val0);
        SetSecond(val1);
    }

    internal T0 GetFirst()
    {
        return first;
    }

    internal void SetFirst(T0 val)
    {
        first = val;
    }

    internal T1 GetSecond()
    {
        return second;
    }

    internal void SetSecond(T1 val)
    {
        second = val;
    }

    public Tuple<T0, T1> ToTuple()
    {
        return new Tuple<T0, T1>(GetFirst(), GetSecond());
    }
}
