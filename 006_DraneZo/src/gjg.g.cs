using System.Runtime.CompilerServices;

internal sealed class BinaryExpression : ListBackedPropertyHost
{
    private ListBackedPropertyHost left;
    private ListBackedPropertyHost right;

    public BinaryExpression(ListBackedPropertyHost left, ListBackedPropertyHost right) : base(NodeKind5.ImportExpression)
    {
        SetLeft(left);
        SetRight(right);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetLeft()
    {
        return left;
    }

    private void SetLeft(ListBackedPropertyHost value)
    {
        left = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetRight()
    {
        return right;
    }

    private void SetRight(ListBackedPropertyHost value)
    {
        right = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static BinaryExpression Create(ListBackedPropertyHost left, ListBackedPropertyHost right)
    {
        return new BinaryExpression(left, right);
    }

    internal override ElementBase Bind(ref ExpressionContext.NodeEnumerator enumerator)
    {
        return enumerator.NextFirstThenOptional(GetLeft(), GetRight());
    }

    protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor visitor)
    {
        return visitor.VisitModifier(this);
    }

    public BinaryExpression Reduce(ListBackedPropertyHost? left, ListBackedPropertyHost? right)
    {
        if (ReferenceEquals(left, GetLeft()) && ReferenceEquals(right, GetRight()))
            return this;
        return Create(left, right);
    }
}
