/*
 * Defines two sealed types: an expression node that carries a left and a right operand, and a
 * measured value with arithmetic, ordering and equality operators. The node hands evaluation to
 * the enumerator it is given and sends visitors to VisitIndexer. Combine rebuilds the node only
 * when an operand reference differs. The value type keeps one shared converter, which its unit
 * conversion uses and which the + and - operators use to put their results into the left operand's
 * unit.
 */
#pragma warning disable 0472, 0618, 1591

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Expression node that holds a pair of operands.
/// </summary>
internal sealed class OperandPair : FillableResource
{
    /// <summary>
    /// Initializes a new instance of the <see cref="OperandPair"/> class.
    /// </summary>
    /// <param name="left">The first operand.</param>
    /// <param name="right">The second operand.</param>
    public OperandPair(FillableResource left, ListBackedPropertyHost right) : base(NodeKind5.DoWhileStatement)
    {
        SetLeft(left);
        SetRight(right);
    }

    /// <summary>
    /// Gets the first operand.
    /// </summary>
    internal FillableResource GetLeft()
    {
        return _left;
    }

    private void SetLeft(FillableResource value)
    {
        _left = value;
    }

    /// <summary>
    /// Gets the second operand.
    /// </summary>
    internal ListBackedPropertyHost GetRight()
    {
        return _right;
    }

    private void SetRight(ListBackedPropertyHost value)
    {
        _right = value;
    }

    private static OperandPair Create(FillableResource left, ListBackedPropertyHost right)
    {
        return new OperandPair(left, right);
    }

    internal override ElementBase Evaluate(ref ExpressionContext.NodeEnumerator enumerator)
    {
        // The enumerator does the evaluation and receives both operands, so this node holds no
        // evaluation state of its own.
        return enumerator.NextPair(GetLeft(), GetRight());
    }

    protected internal override object Accept(NodeVisitor visitor)
    {
        return visitor.VisitIndexer(this);
    }

    /// <summary>
    /// Returns this node when both operands are unchanged, otherwise a new node.
    /// </summary>
    /// <param name="left">The first operand.</param>
    /// <param name="right">The second operand.</param>
    public OperandPair Combine(FillableResource left, ListBackedPropertyHost right)
    {
        // Operands are compared by reference, not by value, so an equal operand held in a
        // different instance still produces a new node. When neither operand changed, the same
        // instance is returned, and callers can detect that nothing was rewritten by checking
        // reference equality with the original.
        if (!ReferenceEquals(left, GetLeft()) || !ReferenceEquals(right, GetRight()))
        {
            return Create(left, right);
        }
        return this;
    }

    #region Private Fields

    private FillableResource _left;
    private ListBackedPropertyHost _right;

    #endregion
}

[ComVisible(true)]
[Scope(ElementKind.Angle)]
internal sealed class Quantity : ValueFormatter2
{
    /// <summary>
    /// A single converter instance is shared by every Quantity. ConvertValue uses it, and so do the
    /// + and - operators.
    /// </summary>
    private static readonly AngleUnitConverter2 Converter = new AngleUnitConverter2();

    internal Quantity(double value, TagKind unit) : base(value, unit)
    {
        // Runs the base-class Initialize with the data from GetSourceData, after the base
        // constructor has stored the value and unit.
        Initialize2(GetSourceData());
    }

    internal void Initialize2(Measurement.ValueHolder holder)
    {
        Initialize(holder);
    }

    protected override double ConvertValue(double value, TagKind from, TagKind to)
    {
        return Converter.Combine(value, from, to);
    }

    public static Quantity operator +(Quantity left, Quantity right)
    {
        double num = Quantity2.QuantityOps.Add(left, right);
        // Converts the raw sum from the parent of the left operand's unit token to that token, so
        // the result is in the left operand's unit. The right operand's unit never chooses the
        // result unit.
        num = Converter.Combine(num, left.Token().GetParent(), left.Token());
        return new Quantity(num, left.Token());
    }

    public static Quantity operator -(Quantity left, Quantity right)
    {
        double num = Quantity2.QuantityOps.Subtract(left, right);
        num = Converter.Combine(num, left.Token().GetParent(), left.Token());
        return new Quantity(num, left.Token());
    }

    public static bool operator <(Quantity left, Quantity right)
    {
        return Quantity2.QuantityOps.Less(left, right);
    }

    public static bool operator >(Quantity left, Quantity right)
    {
        return Quantity2.QuantityOps.Greater(left, right);
    }

    public static bool operator <=(Quantity left, Quantity right)
    {
        return Quantity2.QuantityOps.LessOrEqual(left, right);
    }

    public static bool operator >=(Quantity left, Quantity right)
    {
        return Quantity2.QuantityOps.GreaterOrEqual(left, right);
    }

    public static bool operator ==(Quantity left, Quantity right)
    {
        // Handles both the both-null case and the same-instance case before any member is read.
        if (ReferenceEquals(left, right))
        {
            return true;
        }
        else if ((object)left == null)
        {
            // This branch is reached only when left is null and right is not.
            return false;
        }
        else
        {
            // The cast to Measurement selects the Equals overload that takes a Measurement.
            return left.Equals((Measurement)right);
        }
    }

    public static bool operator !=(Quantity left, Quantity right)
    {
        // Defined as the negation of ==, so the two operators always agree.
        return !(left == right);
    }
}
