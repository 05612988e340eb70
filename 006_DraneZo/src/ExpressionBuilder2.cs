/*
 * Builds arithmetic over ITimingValues operands. Each Build method works out the result at once
 * when every operand reports IsReady, passing a null Argument2. Otherwise it returns an
 * ArithmeticNode tagged with an operation code, from 1 for a sum through 9 for a minimum. The
 * public worker methods compute from MeasureScale and carry an index alongside the number. Folded
 * results are wrapped as UnitValue instances.
 */
using System;

internal sealed class ExpressionBuilder2
{
    public static ITimingValues BuildSum(ITimingValues a, ITimingValues b)
    { 
        if (a.IsReady() && b.IsReady())
        {
            return Add(a, b, null); 
        }
        // In the deferred case at least one operand is not ready, so both operands are kept in a
        // node with opcode 1.
        return new ArithmeticNode(1, a, b);
    }

    public static ITimingValues Add(ITimingValues a, ITimingValues b, Argument2 c)
    {
        // Sum and difference require equal indices; a mismatch throws LabelledItem, and the result
        // keeps the shared index.
        if (a.GetDefaultIndex() != b.GetDefaultIndex())
        {
            throw new LabelledItem(StringDecoder2.GetString(1579522460));
        }
        return CreateValue(a.MeasureScale(c) + b.MeasureScale(c), a.GetDefaultIndex());
    }

    public static ITimingValues BuildDifference(ITimingValues a, ITimingValues b)
    { 
        if (a.IsReady() && b.IsReady())
        {
            return Subtract(a, b, null); 
        }
        return new ArithmeticNode(2, a, b);
    }

    public static ITimingValues Subtract(ITimingValues a, ITimingValues b, Argument2 c)
    {
        if (a.GetDefaultIndex() != b.GetDefaultIndex())
        {
            throw new LabelledItem(StringDecoder2.GetString(1579522460));
        }
        return CreateValue(a.MeasureScale(c) - b.MeasureScale(c), a.GetDefaultIndex());
    }

    public static ITimingValues BuildProduct(ITimingValues a, ITimingValues b)
    { 
        if (a.IsReady() && b.IsReady())
        {
            return Multiply(a, b, null); 
        }
        return new ArithmeticNode(3, a,b);
    }

    public static ITimingValues Multiply(ITimingValues a, ITimingValues b, Argument2 c)
    {
        // Indices add under multiplication, with no equality check: operands with index 1 and 1
        // give a product with index 2.
        return CreateValue(a.MeasureScale(c) * b.MeasureScale(c), a.GetDefaultIndex() + b.GetDefaultIndex());
    }

    public static ITimingValues BuildQuotient(ITimingValues a, ITimingValues b)
    { 
        if (a.IsReady() && b.IsReady())
        {
            return Divide(a, b, null); 
        }
        return new ArithmeticNode(4, a, b);
    }

    public static ITimingValues Divide(ITimingValues a, ITimingValues b, Argument2 c)
    {
        // Indices subtract under division, so index 2 divided by index 1 gives a result with index
        // 1.
        return CreateValue(a.MeasureScale(c) / b.MeasureScale(c), a.GetDefaultIndex() - b.GetDefaultIndex());
    }

    public static ITimingValues BuildRemainder(ITimingValues a, ITimingValues b)
    { 
        if (a.IsReady() && b.IsReady())
        {
            return Modulo(a, b, null); 
        }
        return new ArithmeticNode(5, a, b);
    }

    public static ITimingValues Modulo(ITimingValues a, ITimingValues b, Argument2 c)
    {
        // The remainder keeps the left operand's index without comparing it to the right one's.
        return CreateValue(a.MeasureScale(c) % b.MeasureScale(c), a.GetDefaultIndex());
    }

    public static ITimingValues BuildAbsolute(ITimingValues a)
    {
        if (a.IsReady())
        {
            return Abs(a, null);
        }
        return new ArithmeticNode(7, a);
    }

    public static ITimingValues Abs(ITimingValues a, Argument2 b) { return CreateValue(Math.Abs(a.MeasureScale(b)), a.GetDefaultIndex()); }

    public static ITimingValues BuildNegation(ITimingValues a)
    {
        if (a.IsReady())
        {
            return Negate(a, null);
        }
        return new ArithmeticNode(6, a);
    }

    public static ITimingValues Negate(ITimingValues a, Argument2 b) { return CreateValue(-a.MeasureScale(b), a.GetDefaultIndex()); }

    public static ITimingValues BuildMaximum(ITimingValues a, ITimingValues b)
    { 
        if (a.IsReady() && b.IsReady())
        {
            return Max(a, b, null); 
        }
        return new ArithmeticNode(8, a, b);
    }

    public static ITimingValues Max(ITimingValues a, ITimingValues b, Argument2 c)
    {
        if (a.GetDefaultIndex() != b.GetDefaultIndex())
        {
            throw new LabelledItem(StringDecoder2.GetString(1579522122));
        }
        // Returns one of the inputs itself rather than a new value; on a tie, such as 3 against 3,
        // the strict comparison picks b.
        if (a.MeasureScale(c) > b.MeasureScale(c))
        {
            return a;
        }
        return b;
    }

    public static ITimingValues BuildMinimum(ITimingValues a, ITimingValues b)
    { 
        if (a.IsReady() && b.IsReady())
        {
            return Min(a, b, null); 
        }
        return new ArithmeticNode(9, a, b);
    }

    public static ITimingValues Min(ITimingValues a, ITimingValues b, Argument2 c)
    {
        if (a.GetDefaultIndex() != b.GetDefaultIndex())
        {
            throw new LabelledItem(StringDecoder2.GetString(1579522167));
        }
        // On a tie the non-strict comparison picks a, so Min and Max return different operands for
        // equal scales.
        if (a.MeasureScale(c) <= b.MeasureScale(c))
        {
            return a;
        }
        return b;
    }

    /// <summary>
    /// Every folded sum, difference, product, quotient, remainder, absolute value and negation
    /// becomes a UnitValue here, with the given scale and index.
    /// </summary>
    private static ITimingValues CreateValue(double a, int b) { return new UnitValue(a, b); }
}
