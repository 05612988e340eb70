/*
 * A value token that carries no data: its payload is null and its text is a fixed string.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

internal sealed class ValueToken : Value2, IEquatable<ValueToken>
{
    public override object __nbad25f458777881a9093bb20() => null;

    #region ToString
    public override string ToString() => StringTable5.Lookup(-844753787);
    #endregion

    #region Equals
    protected internal override bool __ncd6fff3eebe8147780a8a8b3(Value2 other)
    {
        // Matches only when the other value is one of the two shared Value2 instances, dhbx or
        // dhbw, compared by reference.
        if ((object)Value2.dhbx == (object)other)
            return true;
        else
            return (object)Value2.dhbw == (object)other;
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as ValueToken);
    }

    public override bool Equals(Value2 other)
    {
        return Equals(other as ValueToken);
    }

    public bool Equals(ValueToken other)
    {
        // Any non-null ValueToken counts as equal, because the type has no state to compare.
        return other != null;
    }

    public override int GetHashCode()
    {
        return typeof(ValueToken).GetHashCode();
    }

    #endregion
}
