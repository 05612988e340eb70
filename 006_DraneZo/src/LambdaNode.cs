/// <summary>
/// Describes an arrow function expression.
/// </summary>
internal sealed class LambdaNode : AstNode, IEnvironment2
{
    /// <summary>
    /// Represents the parameter elements of the lambda as a collection.
    /// </summary>
    private NodeList<Expression4> _parameters;

    /// <summary>
    /// Represents the lambda body.
    /// </summary>
    private Declarator _body;

    /// <summary>
    /// Flag passed in at construction and never changed afterwards; CreateCopy carries it over to
    /// the node it builds.
    /// </summary>
    private bool _enabled;

    /// <summary>
    /// Second construction-time flag, copied the same way as _enabled.
    /// </summary>
    private bool _active;

    /// <summary>
    /// Third construction-time flag, copied the same way as _enabled.
    /// </summary>
    private bool _valid;

    /// <summary>
    /// All five values go through the private setters, so a null parameter list is swapped for an
    /// empty one before any caller can read it.
    /// </summary>
    public LambdaNode(NodeList<Expression4> parameters, Declarator body,
        bool enabled, bool active, bool valid) : base(NodeKind2.ArrowFunctionExpression)
    {
        SetEntries(parameters);
        SetContext(body);
        SetEnabled(enabled);
        SetActive(active);
        SetValid(valid);
    }

    private void SetEntries(NodeList<Expression4> parameters)
    {
        // Because a null list becomes an empty NodeList, GetEntries and Update can use the result
        // without a null check.
        if (parameters == null)
        {
            _parameters = new NodeList<Expression4>();
            return;
        }

        _parameters = parameters;
    }

    /// <summary>
    /// Always null; this node supplies no ExpressionSource through IEnvironment2.
    /// </summary>
    ExpressionSource IEnvironment2.GetCache()
    {
        return null;
    }

    /// <summary>
    /// Gets a collection of parameters used by the lambda function.
    /// </summary>
    public NodeList<Expression4> GetEntries()
    {
        return _parameters;
    }

    /// <summary>
    /// Gets the lambda body.
    /// </summary>
    public Declarator GetContext()
    {
        return _body;
    }

    private void SetContext(Declarator body)
    {
        _body = body;
    }

    /// <summary>
    /// Always false for this node when reached through IEnvironment2.
    /// </summary>
    bool IEnvironment2.IsReady()
    {
        return false;
    }

    public bool IsEnabled()
    {
        return _enabled;
    }

    private void SetEnabled(bool value)
    {
        _enabled = value;
    }

    public bool IsActive()
    {
        return _active;
    }

    private void SetActive(bool value)
    {
        _active = value;
    }

    public bool IsValid()
    {
        return _valid;
    }

    private void SetValid(bool value)
    {
        _valid = value;
    }

    /// <summary>
    /// Creates a new node with the given parameters and body and the flags of this node.
    /// </summary>
    /// <param name="parameters">The parameters of the lambda function.</param>
    /// <param name="body">Lambda body.</param>
    private LambdaNode CreateCopy(NodeList<Expression4> parameters, Declarator body)
    {
        // The three flags are read from this node, so only the parameters and body differ from the
        // original.
        return new LambdaNode(parameters, body, IsEnabled(), IsActive(), IsValid());
    }

    internal override Expression4 Evaluate(ref NodeSequence.NodeEnumerator enumerator)
    {
        // The body is cast to Expression4 to match the enumerator call, so a body that is not an
        // Expression4 fails the cast here.
        return enumerator.TakeListThen<Expression4>(GetEntries(), (Expression4)GetContext());
    }

    /// <summary>
    /// Dispatches the given visitor.
    /// </summary>
    /// <param name="visitor">The visitor.</param>
    protected internal override object Accept(IVisitor2 visitor)
    {
        return visitor.VisitLambda(this);
    }

    /// <summary>
    /// Returns this node when nothing changed, otherwise a new node with the given body and parameters.
    /// </summary>
    /// <param name="parameters">The parameters of the lambda function.</param>
    /// <param name="body">Lambda body.</param>
    public LambdaNode Update(NodeList<Expression4> parameters, Declarator body)
    {
        // The body is compared by reference only, and the parameters through IsSameAs; when both
        // match, the same instance is returned so an unchanged tree keeps its node identity.
        if (parameters.IsSameAs(GetEntries()) && (object)body == (object)GetContext())
        {
            return this;
        }

        return CreateCopy(parameters, body);
    }
}
