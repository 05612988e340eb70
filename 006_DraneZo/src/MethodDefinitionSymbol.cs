/// <summary>
/// Syntax node for a method definition. It holds a decorator list, the owning signature node and a
/// static flag, and its value and indirect flag come from MemberNode2. WithSource returns this same
/// node when the decorators match by SameAs and the value and owner are the same references.
/// Otherwise it builds a new node that carries over the indirect flag, member kind and static flag,
/// so a node is rebuilt only when one of its parts differs.
/// </summary>
internal sealed class MethodDefinitionSymbol : MemberNode2
{
    private readonly NodeList<DecoratorExpression> sourceSet;

    private SignatureNode owner;

    private bool isStatic;

    public MethodDefinitionSymbol(AstNode value, bool isIndirect, SignatureNode key, MemberKind parent, bool considerSamePrevState, NodeList<DecoratorExpression> handler) : base(NodeKind2.MethodDefinition, parent, value, isIndirect)
    {
        this.SetOwner(key);
        this.SetIsStatic(considerSamePrevState);
        this.sourceSet = handler;
    }

    internal SignatureNode GetOwner()
    {
        return this.owner;
    }

    private void SetOwner(SignatureNode value)
    {
        this.owner = value;
    }

    protected override sealed AstNode GetDeclaringType()
    {
        return this.GetOwner();
    }

    internal bool GetIsStatic()
    {
        return this.isStatic;
    }

    private void SetIsStatic(bool value)
    {
        this.isStatic = value;
    }

    internal NodeList<DecoratorExpression> GetSourceSet()
    {
        return this.sourceSet;
    }

    private MethodDefinitionSymbol Create(NodeList<DecoratorExpression> handler, AstNode value, SignatureNode key)
    {
        return new MethodDefinitionSymbol(value, this.GetIsIndirect(), key, this.GetMemberKind(), this.GetIsStatic(), handler);
    }

    internal override sealed Expression4 ResolveMethod(ref NodeSequence.NodeEnumerator context)
    {
        // Children are visited in this order: decorators, then the value, then the owner.
        return context.TakeListThenTwo(this.GetSourceSet(), (Expression4)this.GetValue(), (Expression4)this.GetOwner());
    }

    protected internal override sealed object Accept(IVisitor2 visitor)
    {
        return visitor.VisitMethodDefinition(this);
    }

    public MethodDefinitionSymbol WithSource(NodeList<DecoratorExpression> handler, AstNode value, SignatureNode key)
    {
        // Decorators are compared with SameAs; the value and key are compared by reference.
        if ((handler.SameAs(this.GetSourceSet()) && (object)value == (object)this.GetValue()))
        {
            if ((object)key == (object)this.GetOwner())
            {
                return this;
            }
        }

        return this.Create(handler, value, key);
    }
}
