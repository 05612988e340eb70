/// <summary>
/// Operator token over the index range opStart to opEnd of an evaluation context.
/// </summary>
internal abstract class ExpressionOperator : FormulaCopy
{
    protected readonly EvalContext3 context;
    protected readonly int firstIndex;
    protected readonly int LastIndex;
    protected bool active;

    /// <summary>
    /// Constructs an operator token.
    /// </summary>
    public ExpressionOperator(EvalContext3 tokens, int opStart, int opEnd)
    {
        this.context = tokens;
        this.firstIndex = opStart;
        this.LastIndex = opEnd;
        this.active = false;
    }

    public abstract FormulaCopy Wrap(EvalContext3 tokens);

    /// <summary>
    /// Can be overridden by a derived class.
    /// </summary>
    public virtual void CopyFrom(EvalContext3 tokens)
    {
        // Copying from the same context is a no-op. Otherwise only the position and length are
        // taken over.
        if ((object)tokens != this.context)
        {
            context.Position = tokens.Position;
            context.Length = tokens.Length;
        }
    }

    /// <summary>
    /// Gets or sets whether this operator is active.
    /// </summary>
    public bool Active
    {
        get { return active; }
        set { active = value; }
    }

    /// <summary>
    /// Gets the token class for the Operator.
    /// </summary>
    public ValueKind4 Kind
    {
        // Always reports Operator, whatever the derived type.
        get { return ValueKind4.Operator; }
    }
}
