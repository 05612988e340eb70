/// <summary>
/// Node tagged NodeKind2.WhileStatement that holds a left AstNode and a right PropertyValue2, both
/// set only by the constructor. Combine casts both to Expression4, which throws if either is not
/// one, and lets the enumerator's TakeEither choose between them. WithOperands returns this when
/// both arguments are the same references, otherwise a new node. Accept dispatches to the visitor's
/// overload for this type.
/// </summary>
internal sealed class BinaryNode2 : PropertyValue2
{
    private AstNode left;
    private PropertyValue2 right;

    public BinaryNode2(AstNode a, PropertyValue2 b) : base(NodeKind2.WhileStatement)
    {
        SetLeft(a);
        SetRight(b);
    }

    internal AstNode GetLeft() => left;

    private void SetLeft(AstNode a) => left = a;

    internal PropertyValue2 GetRight() => right;

    private void SetRight(PropertyValue2 a) => right = a;

    private static BinaryNode2 Create(AstNode a, PropertyValue2 b) => new BinaryNode2(a, b);

    internal override Expression4 Combine(ref NodeSequence.NodeEnumerator a)
    {
        AstNode b = GetLeft();
        return a.TakeEither((Expression4)b, (Expression4)GetRight());
    }

    protected internal override object Accept(IVisitor2 a) => a.Visit(this);

    public BinaryNode2 WithOperands(AstNode a, PropertyValue2 b) => ReferenceEquals(a, GetLeft()) && ReferenceEquals(b, GetRight()) ? this : Create(a, b);
}
