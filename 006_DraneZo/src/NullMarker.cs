/*
 * A script value for null: its object form is null, and IsEqualTo matches only the shared
 * ScriptValue2.dpwz and dpwy instances.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class NullMarker : ScriptValue2, IEquatable<NullMarker>
{
    public override object ToObject()
    {
        return null;
    }

    public override string ToString()
    {
        return StringDecoder2.GetString(1580709356);
    }

    protected internal override bool IsEqualTo(ScriptValue2 other)
    {
        ScriptValue2 dpwz = ScriptValue2.dpwz;
        ScriptValue2 dpwz2 = other;
        // This is reference identity, not value comparison, so only those two shared instances
        // count as equal.
        if (object.ReferenceEquals(dpwz, dpwz2))
        {
            return true;
        }

        return object.ReferenceEquals(ScriptValue2.dpwy, other);
    }

    public override bool Equals(object other)
    {
        // Any argument that is not a NullMarker becomes null through the cast, and the typed
        // overload then decides.
        return Equals(other as NullMarker);
    }

    public override bool Equals(ScriptValue2 other)
    {
        return Equals(other as NullMarker);
    }

    public bool Equals(NullMarker other)
    {
        NullMarker marker = other;
        // The cast to ScriptValue2 means this comparison uses that type's inequality, so any
        // operator ScriptValue2 defines applies here.
        return (ScriptValue2)marker != (ScriptValue2)null;
    }

    public override int GetHashCode()
    {
        // The hash is the same for every instance, matching Equals.
        return typeof(NullMarker).GetHashCode();
    }
}
