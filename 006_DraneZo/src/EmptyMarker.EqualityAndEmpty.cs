/*
 * Gives EmptyMarker value equality. Equals(object) returns false for null or any other runtime
 * type, returns true for the same reference, and otherwise defers to the typed Equals. The == and
 * != operators route through Equals(object). Empty is a shared instance built with
 * JsValueKind.Null.
 */
using System;

internal sealed partial class EmptyMarker : Value2, IEquatable<EmptyMarker>
{
    public override bool Equals(object other)
    {
        if (other == null)
        {
            return false;
        }
        if ((object)this == other)
        {
            return true;
        }
        if (other.GetType() != base.GetType())
        {
            return false;
        }
        return this.Equals((EmptyMarker)other);
    }
    public static bool operator ==(EmptyMarker left, Value2 right)
    {
        // A null left operand equals only a null right operand, so comparing two nulls never calls
        // Equals.
        if ((object)left == null)
        {
            return (object)right == null;
        }
        return left.Equals((object)right);
    }
    public static bool operator !=(EmptyMarker left, Value2 right)
    {
        return !(left == right);
    }
    public static EmptyMarker Empty = new EmptyMarker(JsValueKind.Null);
}
