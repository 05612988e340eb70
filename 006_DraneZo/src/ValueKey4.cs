/*
 * IPv4 address holder over a uint value: it reports its category as IPv4, returns itself as
 * writer, and compares equal to another instance holding the same number.
 */
using System;

internal sealed class ValueKey4 : ValueHolder9<uint>
{
    public override ErrorCategory GetReader()
    {
        return ErrorCategory.IPv4;
    }

    public override ValueKey4 GetWriter()
    {
        return this;
    }

    public bool IsEqualTo(ValueKey4 other)
    {
        if (other == null)
        {
            return false;
        }
        // The same instance short-circuits; otherwise equality rests on the stored uint alone, so
        // two separately built keys that both hold 5 are equal.
        if (object.ReferenceEquals(this, other))
        {
            return true;
        }
        return GetValue().Equals(other.GetValue());
    }

    public override bool Equals(object obj)
    {
        return IsEqualTo(obj as ValueKey4);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}
