/*
 * Gives Criteria value equality: keys are equal when type, value and operator all match, and
 * GetHashCode XORs hashes of those same three parts so equal keys hash alike.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.Versioning;

internal sealed class EquatableKey : Criteria, System.IEquatable<EquatableKey>
{
    public EquatableKey()
    {
    }

    public bool Equals(EquatableKey other)
    {
        return other != null && ((object)other == (object)this || (this.SameType(other) && this.SameValue(other) && this.SameOperator(other)));
    }

    public override bool Equals(object obj)
    {
        return this.Equals(obj as EquatableKey);
    }

    public override int GetHashCode()
    {
        return this.GetTypeHash() ^ LazyHelpers.HashOrZero(this.GetValue()) ^ LazyHelpers.HashOrZero(this.GetOperator());
    }
}
