/// <summary>
/// Holds a class expression's identifier, superclass expression, body and decorator handle, all set
/// once by the constructor through private setters. Rewrite hands the decorators and the three
/// children to the visitor state for rewriting. Accept double-dispatches to the visitor's
/// class-expression method. WithChildren produces an updated copy only when something changed, so
/// an unchanged tree keeps its existing instances.
/// </summary>
internal sealed class ClassExpressionNode : Node2, IResourceProvider2
{
    private readonly Handle<Decorator> decorators;
    private IdentifierNode identifier;
    private Node2 superClass;
    private TypeDefinition body;
    public ClassExpressionNode(IdentifierNode identifier, Node2 superClass, TypeDefinition body, Handle<Decorator> decorators) : base(NodeKind3.ClassExpression) { SetIdentifier(identifier); SetSuperClass(superClass); SetBody(body); this.decorators = decorators; }
    [System.Runtime.CompilerServices.SpecialName]
    public IdentifierNode GetImages() { return identifier; }
    private void SetIdentifier(IdentifierNode value) { identifier = value; }
    [System.Runtime.CompilerServices.SpecialName]
    public Node2 GetColorSpaces() { return superClass; }
    private void SetSuperClass(Node2 value) { superClass = value; }
    [System.Runtime.CompilerServices.SpecialName]
    public TypeDefinition GetPatterns() { return body; }
    private void SetBody(TypeDefinition value) { body = value; }
    [System.Runtime.CompilerServices.SpecialName]
    public Handle<Decorator> GetShadings() { return decorators; }
    /// <summary>
    /// The children go to RewriteChildren after the decorator handle, in the order identifier,
    /// superclass, body, and its result is returned as is.
    /// </summary>
    internal override Node3 Rewrite(ref VisitorHost.VisitorState state) { Handle<Decorator> current = GetShadings(); return state.RewriteChildren<Decorator>(current, (Node3)GetImages(), (Node3)GetColorSpaces(), (Node3)GetPatterns()); }
    protected internal override object Accept(NodeVisitor4 visitor) { return visitor.VisitClassExpression(this); }
    /// <summary>
    /// Children are compared by reference and decorators element by element. Passing the same
    /// objects returns this instance, while any difference, even a new child with equal content,
    /// yields a fresh node.
    /// </summary>
    public ClassExpressionNode WithChildren(IdentifierNode identifier, Node2 superClass, TypeDefinition body, Handle<Decorator> decorators) { if ((object)identifier == (object)GetImages() && (object)superClass == (object)GetColorSpaces() && (object)body == (object)GetPatterns() && Comparer.SequenceEqual<Decorator>(decorators, GetShadings())) return this; return new ClassExpressionNode(identifier, superClass, body, decorators); }
}
