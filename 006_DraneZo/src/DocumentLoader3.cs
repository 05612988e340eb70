/// <summary>
/// Wraps one ExpressionParser4, made by the factory reached through options.GetOwner().cavt() from
/// a stream, a file name or just the context. It exposes running that parser and reading its
/// offset.
/// </summary>
internal sealed class DocumentLoader3
{
    private ExpressionParser4 parser;

    /// <inheritdoc />
    public DocumentLoader3(System.IO.Stream stream, GraphicsElement2 context, ContextSettings options)
    {
        parser = options.GetOwner().cavt().CreateLoaderFromStream(stream, context, options);
    }

    /// <inheritdoc />
    public DocumentLoader3(string fileName, GraphicsElement2 context, ContextSettings options)
    {
        parser = options.GetOwner().cavt().CreateLoaderFromString(fileName, context, options);
    }

    /// <inheritdoc />
    public DocumentLoader3(GraphicsElement2 context, ContextSettings options)
    {
        parser = options.GetOwner().cavt().CreateLoader(context, options);
    }

    public ExecutionResult GetDocument()
    {
        // Each call runs Execute again on the same parser, and nothing is cached between calls.
        ExecutionResult result = parser.Execute();
        return result;
    }

    /// <inheritdoc />
    public static void LoadAndRun(string fileName, ContextSettings options)
    {
        // The ready flag is set on options before a throwaway parser is built with a null context
        // and executed once.
        options.SetIsReady(true);
        options.GetOwner().cavt().CreateLoaderFromString(fileName, null, options).Execute();
    }

    internal void Serialize(CursorState state)
    {
        ArgumentInvoker invoker = ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd();
        invoker.hnie(ResourceLoader7.dzdk(), ",&:q/Ci+'f", new object[2] { this, state });
    }

    internal long GetLength()
    {
        // Returns the parser's GetOffset value, so it reflects the parser's state at the time of
        // the call.
        return parser.GetOffset();
    }
}
