/// <summary>
/// Syntax node for a do-while statement holding a body and a condition; visitors dispatch to
/// VisitDoWhile, and WithParts gives an updated node without changing this one.
/// </summary>
internal sealed class DoWhileNode : PropertyValue2
{
    private PropertyValue2 body;
    private AstNode condition;

    public DoWhileNode(PropertyValue2 body, AstNode condition) : base(NodeKind2.DoWhileStatement)
    {
        SetBody(body);
        SetCondition(condition);
    }

    internal PropertyValue2 GetBody()
    {
        return body;
    }

    private void SetBody(PropertyValue2 value)
    {
        body = value;
    }

    internal AstNode GetCondition()
    {
        return condition;
    }

    private void SetCondition(AstNode value)
    {
        condition = value;
    }

    private static DoWhileNode Create(PropertyValue2 body, AstNode condition)
    {
        return new DoWhileNode(body, condition);
    }

    internal override Expression4 Rewrite(ref NodeSequence.NodeEnumerator enumerator)
    {
        // Both parts are cast to Expression4, so a body or condition of another type throws
        // InvalidCastException here.
        return enumerator.TakeEither((Expression4)GetBody(), (Expression4)GetCondition());
    }

    protected internal override object Accept(IVisitor2 visitor)
    {
        return visitor.VisitDoWhile(this);
    }

    public DoWhileNode WithParts(PropertyValue2 body, AstNode condition)
    {
        // Compared by reference: when both parts are the same objects already held, this node is
        // returned instead of a new one.
        if ((object)body == (object)GetBody() && (object)condition == (object)GetCondition())
        {
            return this;
        }
        return Create(body, condition);
    }
}
