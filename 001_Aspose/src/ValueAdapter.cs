/*
 * Abstract base that checks values against the type from GetTargetType and holds an IntPair of 0
 * and the size given at construction. Raw bytes and range expressions are first turned into a
 * BinaryObject and then passed through CoerceValue. The two Evaluate overloads throw unless a
 * subclass overrides them.
 */
using System;

internal abstract class ValueAdapter : TypeToken
{
    internal readonly IntPair Bounds;
    internal ValueAdapter(System.Type type, int size) : base(type)
    {
        this.Bounds = IntPair.Create(0, size);
    }

    internal BinaryObject CoerceValue(BinaryObject value)
    {
        // Type.IsInstanceOfType returns false for null, so a null value takes the throwing path.
        if (GetTargetType().IsInstanceOfType(value))
        {
            return value;
        }
        throw new ArgumentException(StringTable.xjd(-301974744) + StringHelpers.GetTypeName(value));
    }

    /// <summary>
    /// Makes the same check as CoerceValue, but a failure throws InvalidOperationException, and the
    /// message does not include the value's type.
    /// </summary>
    internal BinaryObject RequireValue(BinaryObject value)
    {
        if (GetTargetType().IsInstanceOfType(value))
        {
            return value;
        }
        throw new InvalidOperationException(StringTable.xjd(-301974762));
    }

    internal virtual BinaryObject Evaluate(BigIntegerValue value)
    {
        throw new InvalidOperationException(StringTable.xjd(-301974677));
    }

    internal virtual BinaryObject Evaluate(Asn1Collection value)
    {
        throw new InvalidOperationException(StringTable.xjd(-301974714));
    }

    internal BinaryObject CoerceValue(byte[] data)
    {
        return this.CoerceValue(BinaryObject.FromBytes(data));
    }

    internal BinaryObject CoerceExpression(CellRangeExpression expression, bool flag)
    {
        // Unlike RequireExpression, the expression first goes through Helper.axds. Both evaluate
        // with this adapter and check the result with CoerceValue, so a mismatch throws
        // ArgumentException.
        return this.CoerceValue(Helper.axds(expression).EvaluateWith(flag, this));
    }

    internal BinaryObject RequireExpression(CellRangeExpression expression, bool flag)
    {
        return this.CoerceValue(expression.EvaluateWith(flag, this));
    }

    internal IntPair GetBounds()
    {
        return this.Bounds;
    }
}
