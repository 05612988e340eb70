/// <summary>
/// Holds a source, a target and a handler.
/// </summary>
internal sealed class RequestContext3
{
    /// <summary>
    /// The source.
    /// </summary>
    private TypeMapping2 source;

    /// <summary>
    /// The target.
    /// </summary>
    private Evaluator4 target;

    /// <summary>
    /// The handler.
    /// </summary>
    private ServiceFactory handler;

    /// <summary>
    /// Initialises a new instance of the <see cref="RequestContext3"/> class.
    /// </summary>
    public RequestContext3(TypeMapping2 source, ServiceFactory handler, Evaluator4 target)
    {
        // The setters are private, so these three values are fixed once the object is built.
        this.SetSource(source);
        this.SetHandler(handler);
        // Arguments are stored in the order source, handler, target, which differs from the order
        // of the fields.
        this.SetTarget(target);
    }

    /// <summary>
    /// Gets the source.
    /// </summary>
    /// <value>The source.</value>
    internal TypeMapping2 GetSource()
    {
        return this.source;
    }

    /// <summary>
    /// Sets the source.
    /// </summary>
    /// <value>The source.</value>
    private void SetSource(TypeMapping2 value)
    {
        this.source = value;
    }

    /// <summary>
    /// Gets the target.
    /// </summary>
    /// <value>The target.</value>
    internal Evaluator4 GetTarget()
    {
        return this.target;
    }

    /// <summary>
    /// Sets the target.
    /// </summary>
    /// <value>The target.</value>
    private void SetTarget(Evaluator4 value)
    {
        this.target = value;
    }

    /// <summary>
    /// Gets the handler.
    /// </summary>
    /// <value>The handler.</value>
    internal ServiceFactory GetHandler()
    {
        return this.handler;
    }

    /// <summary>
    /// Sets the handler.
    /// </summary>
    /// <value>The handler.</value>
    private void SetHandler(ServiceFactory value)
    {
        this.handler = value;
    }
}
