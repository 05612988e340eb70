/*
 * Represents a one- or two-operand arithmetic expression tree over ITimingValues operands,
 * identified by an integer operation code from 1 to 9. The constructor fixes a dimension from the
 * operands, which later drives GetIfUnit, hashing and equality. Evaluation takes one of two paths.
 * MeasureScale and GetSlot build a result through ExpressionBuilder2 and measure it, while
 * ComputeValue folds the tree directly into a double from nested nodes and ScaledMetric leaves.
 * ReplaceOperand rewrites matching operands in place throughout the tree.
 */
using System;

internal sealed class ArithmeticNode : Value2, BlockValue, ITimingValues
{
    /// <summary>
    /// Operation code: 1 add, 2 subtract, 3 multiply, 4 divide, 5 modulo, 6 negate, 7 absolute
    /// value, 8 maximum and 9 minimum, as ComputeValue applies them.
    /// </summary>
    private readonly int operation;

    private ITimingValues left;

    /// <summary>
    /// Null for nodes built with the one-operand constructor.
    /// </summary>
    private ITimingValues right;

    /// <summary>
    /// Derived once in the constructor from the operands' GetDefaultIndex values and never
    /// recomputed, even when ReplaceOperand swaps an operand.
    /// </summary>
    private readonly int dimension;

    private static string OperatorSymbols = StringDecoder2.GetString(1579541668);

    public ArithmeticNode(int operation, ITimingValues left, ITimingValues right)
    {
        this.operation = operation;
        this.left = left;
        this.right = right;
        // Multiplication adds the operand dimensions and division subtracts them; every other code
        // keeps the left one. For example, dimensions 1 and 1 give 2 under code 3 and 0 under code
        // 4.
        switch (operation)
        {
            case 3:
                dimension = left.GetDefaultIndex() + right.GetDefaultIndex();
                break;
            case 4:
                dimension = left.GetDefaultIndex() - right.GetDefaultIndex();
                break;
            default:
                dimension = left.GetDefaultIndex();
                break;
        }
    }

    /// <summary>
    /// One-operand form, as codes 6 and 7 need; right stays null, so the dimension is the
    /// operand's.
    /// </summary>
    public ArithmeticNode(int operation, ITimingValues operand)
    {
        this.operation = operation;
        left = operand;
        dimension = operand.GetDefaultIndex();
    }

    /// <summary>
    /// Hands the chosen operation to ExpressionBuilder2 with the given argument; an unknown code
    /// throws LabelledItem, which GetSlot turns into 0.
    /// </summary>
    private ITimingValues Evaluate(Argument2 argument)
    {
        switch (operation)
        {
            case 1:
                return ExpressionBuilder2.Add(left, right, argument);
            case 2:
                return ExpressionBuilder2.Subtract(left, right, argument);
            case 3:
                return ExpressionBuilder2.Multiply(left, right, argument);
            case 4:
                return ExpressionBuilder2.Divide(left, right, argument);
            case 5:
                return ExpressionBuilder2.Modulo(left, right, argument);
            case 6:
                return ExpressionBuilder2.Negate(left, argument);
            case 7:
                return ExpressionBuilder2.Abs(left, argument);
            case 8:
                return ExpressionBuilder2.Max(left, right, argument);
            case 9:
                return ExpressionBuilder2.Min(left, right, argument);
            default:
                throw new LabelledItem(StringDecoder2.GetString(1579541691) + operation);
        }
    }

    public double MeasureScale()
    {
        return Evaluate(null).MeasureScale(null);
    }

    public double MeasureScale(Argument2 argument)
    {
        return Evaluate(argument).MeasureScale(argument);
    }

    public int GetDefaultIndex()
    {
        return dimension;
    }

    public bool IsReady()
    {
        return false;
    }

    public void SetLevel(int level)
    {
    }

    public override BlockValue GetIfUnit()
    {
        // Only dimension 1 counts as a unit, so the product of two dimension-1 operands yields
        // null here.
        if (dimension == 1)
        {
            return this;
        }
        return null;
    }

    public override ITimingValues Simplify()
    {
        return this;
    }

    public int GetSlot()
    {
        try
        {
            // The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2; a LabelledItem
            // from an unknown operation code yields 0 instead.
            return (int)MeasureScale();
        }
        catch (LabelledItem)
        {
            return 0;
        }
    }

    public int GetSlot(Argument2 argument)
    {
        try
        {
            return (int)MeasureScale(argument);
        }
        catch (LabelledItem)
        {
            return 0;
        }
    }

    public double ComputeValue()
    {
        // Operands other than nested nodes and ScaledMetric contribute 0.0, and below a zero
        // operand is treated as absent.
        double leftValue = 0.0;
        double rightValue = 0.0;
        if (left is ArithmeticNode)
        {
            leftValue = ((ArithmeticNode)left).ComputeValue();
        }
        else if (left is ScaledMetric)
        {
            leftValue = ((ScaledMetric)left).Scale();
        }
        if (right is ArithmeticNode)
        {
            rightValue = ((ArithmeticNode)right).ComputeValue();
        }
        else if (right is ScaledMetric)
        {
            rightValue = ((ScaledMetric)right).Scale();
        }
        // Binary codes apply only when both sides are nonzero, so division never sees a zero
        // divisor; codes 6 and 7 with two nonzero operands fall through to 0.0.
        if (leftValue != 0.0 && rightValue != 0.0)
        {
            switch (operation)
            {
                case 1:
                    return leftValue + rightValue;
                case 2:
                    return leftValue - rightValue;
                case 3:
                    return leftValue * rightValue;
                case 4:
                    return leftValue / rightValue;
                case 5:
                    return leftValue % rightValue;
                case 9:
                    return Math.Min(leftValue, rightValue);
                case 8:
                    return Math.Max(leftValue, rightValue);
            }
        }
        else
        {
            // With one side zero, the other side is returned as it is: left 4 and right 0 under
            // code 1 give 4. Codes 6 and 7 transform a lone left value, so -4 under code 7 gives
            // 4.
            if (leftValue != 0.0)
            {
                switch (operation)
                {
                    case 6:
                        return 0.0 - leftValue;
                    case 7:
                        return Math.Abs(leftValue);
                    default:
                        return leftValue;
                }
            }
            if (rightValue != 0.0)
            {
                return rightValue;
            }
        }
        return 0.0;
    }

    public override string ToString()
    {
        // Codes 1 to 5 share one infix format whose symbol is taken from OperatorSymbols at the
        // code's index. The null-conditional calls render a missing operand as an empty string.
        switch (operation)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                return StringDecoder2.GetString(1580704169) + left?.ToString() + StringDecoder2.GetString(1580706615) + OperatorSymbols[operation].ToString() + right?.ToString() + StringDecoder2.GetString(1580704161);
            case 6:
                return StringDecoder2.GetString(1580698598) + left?.ToString();
            case 8:
                return StringDecoder2.GetString(1580384102) + left?.ToString() + StringDecoder2.GetString(1580704150) + right?.ToString() + StringDecoder2.GetString(1580704161);
            case 9:
                return StringDecoder2.GetString(1580384123) + left?.ToString() + StringDecoder2.GetString(1580704150) + right?.ToString() + StringDecoder2.GetString(1580704161);
            case 7:
                return StringDecoder2.GetString(1579542361) + left?.ToString() + StringDecoder2.GetString(1580704161);
            default:
                return StringDecoder2.GetString(1579542354) + operation;
        }
    }

    public override int GetHashCode()
    {
        // Combines the same four fields Equals compares, multiplying by 31 at each step, so equal
        // nodes hash alike.
        int hash = 1;
        hash = 31 * hash + dimension;
        hash = 31 * hash + EqualityHelper.HashOf(left);
        hash = 31 * hash + EqualityHelper.HashOf(right);
        return 31 * hash + operation;
    }

    public override bool Equals(object obj)
    {
        if (this == obj)
        {
            return true;
        }
        if (obj is ArithmeticNode)
        {
            ArithmeticNode other = (ArithmeticNode)obj;
            if (dimension == other.dimension && EqualityHelper.ObjectsEqual(left, other.left) && EqualityHelper.ObjectsEqual(right, other.right))
            {
                return operation == other.operation;
            }
        }
        return false;
    }

    /// <summary>
    /// Each direct operand equal to oldValue is replaced by newValue, and then child nodes are
    /// searched recursively, so matches anywhere in the tree are rewritten in place.
    /// </summary>
    public void ReplaceOperand(ITimingValues oldValue, ITimingValues newValue)
    {
        if (left.Equals(oldValue))
        {
            left = newValue;
        }
        if (right != null && right.Equals(oldValue))
        {
            right = newValue;
        }
        // Does not recurse into the new value, so its subtree is not searched.
        if (left is ArithmeticNode leftNode && !object.ReferenceEquals(left, newValue))
        {
            leftNode.ReplaceOperand(oldValue, newValue);
        }
        // Recursion into the right side skips newValue in the same way the left side does.
        ArithmeticNode rightNode = object.ReferenceEquals(right, newValue) ? null : right as ArithmeticNode;
        rightNode?.ReplaceOperand(oldValue, newValue);
    }

    public override int GetCount()
    {
        return base.GetCount();
    }
}
