using System.Runtime.CompilerServices;

/// <summary>
/// Binary expression.
/// </summary>
internal abstract class BinaryOperation : ListBackedPropertyHost
{
    /// <summary>
    /// Left operand targets.
    /// </summary>
    private ListBackedPropertyHost left;

    /// <summary>
    /// Operand target on the right.
    /// </summary>
    private ListBackedPropertyHost right;

    /// <summary>
    /// "IsLifted" flag.
    /// </summary>
    private bool isLifted;

    /// <summary>
    /// "IsLiftedToNull" flag.
    /// </summary>
    private bool isLiftedToNull;

    /// <summary>
    /// Binary expression factory method.
    /// </summary>
    /// <param name="left">Left operand targets.</param>
    /// <param name="right">Operand target on the right.</param>
    /// <returns>Constructed BinaryExpression.</returns>
    protected abstract BinaryOperation Create(ListBackedPropertyHost left, ListBackedPropertyHost right);

    /// <summary>
    /// Initializes a new instance of the <see cref="BinaryOperation" /> class.
    /// </summary>
    /// <param name="left">Left operand targets.</param>
    /// <param name="right">Operand target on the right.</param>
    /// <param name="isLifted">Is operator "Lifted".</param>
    /// <param name="isLiftedToNull">Is operator "LiftedToNull".</param>
    protected BinaryOperation(ListBackedPropertyHost left, ListBackedPropertyHost right, bool isLifted, bool isLiftedToNull)
        : base(NodeKind5.MemberExpression)
    {
        // The setters run in the base constructor's wake with plain assignment, so no validation
        // is applied to the operands or flags.
        SetLeft(left);
        SetRight(right);
        SetIsLifted(isLifted);
        SetIsLiftedToNull(isLiftedToNull);
    }

    /// <summary>
    /// Gets the left operand.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public ListBackedPropertyHost GetLeft()
    {
        return this.left;
    }

    /// <summary>
    /// Assignment operation on left.
    /// </summary>
    /// <param name="value">Left operand targets.</param>
    private void SetLeft(ListBackedPropertyHost value)
    {
        this.left = value;
    }

    /// <summary>
    /// Gets the right operand.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public ListBackedPropertyHost GetRight()
    {
        return this.right;
    }

    /// <summary>
    /// Write operation on the right.
    /// </summary>
    /// <param name="value">Operand target on the right.</param>
    private void SetRight(ListBackedPropertyHost value)
    {
        this.right = value;
    }

    /// <summary>
    /// Gets the "IsLifted" flag.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public bool GetIsLifted()
    {
        return this.isLifted;
    }

    /// <summary>
    /// Write operation is pending.
    /// </summary>
    /// <param name="value">"IsLifted" flag.</param>
    private void SetIsLifted(bool value)
    {
        this.isLifted = value;
    }

    /// <summary>
    /// Gets the "IsLiftedToNull" flag.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public bool GetIsLiftedToNull()
    {
        return this.isLiftedToNull;
    }

    /// <summary>
    /// "IsLiftedToNull" is expected or an operation.
    /// </summary>
    /// <param name="value">"IsLiftedToNull" flag.</param>
    private void SetIsLiftedToNull(bool value)
    {
        this.isLiftedToNull = value;
    }

    /// <summary>
    /// Passes both operands to the enumerator.
    /// </summary>
    /// <param name="visitor">Node enumerator.</param>
    /// <returns>The resulting element.</returns>
    internal sealed override ElementBase Build(ref ExpressionContext.NodeEnumerator visitor)
    {
        // Left is always passed before right; enumerators rely on that order.
        return visitor.NextPair(GetLeft(), GetRight());
    }

    /// <summary>
    /// Dispatches to the visitor.
    /// </summary>
    /// <param name="visitor">Expression tree visitor.</param>
    /// <returns>Visitor result.</returns>
    protected internal sealed override object Accept(NodeVisitor visitor)
    {
        // The dispatch target is the member-access visit, matching the node kind passed to the
        // base constructor.
        return visitor.VisitMemberAccess(this);
    }

    /// <summary>
    /// Creates a new expression that is like this one, but using the supplied children.
    /// If all of the children are the same, it will return this expression.
    /// </summary>
    /// <param name="left">The BinaryExpression.Left property of the result.</param>
    /// <param name="right">The BinaryExpression.Right property of the result.</param>
    /// <returns> This expression if no children changed, or an expression with the updated children.</returns>
    public BinaryOperation UpdateOperands(ListBackedPropertyHost left, ListBackedPropertyHost right)
    {
        // Reference comparison is used on purpose, so an operand that is equal but a different
        // instance still produces a new node.
        if ((object)left == (object)GetLeft() && (object)right == (object)GetRight())
        {
            return this;
        }

        // Create is left to subclasses so the rebuilt node keeps the concrete operator type; the
        // lifted flags are whatever the subclass passes.
        return Create(left, right);
    }
}
