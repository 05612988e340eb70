/*
 * Value type wrapping a single byte, with three private shared instances for bytes 0, 1 and 2.
 * Equals, the operators and GetHashCode all depend only on that byte, so they stay consistent with
 * one another.
 */
using System;

internal struct Marker : IEquatable<Marker>, IMarkerValue
{
    private readonly byte value;

    private Marker(byte value)
    {
        this.value = value;
    }

    private static readonly Marker First = new Marker(0);
    private static readonly Marker Second = new Marker(1);
    private static readonly Marker Third = new Marker(2);

    public bool Equals(Marker other)
    {
        return value == other.value;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        // A boxed object of any other type fails the type test and returns false.
        return obj is Marker && Equals((Marker)obj);
    }

    public static bool operator ==(Marker a, Marker b)
    {
        return a.value == b.value;
    }

    public static bool operator !=(Marker a, Marker b)
    {
        return !(a.value == b.value);
    }

    public override int GetHashCode()
    {
        return value.GetHashCode();
    }
}
