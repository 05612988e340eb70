/// <summary>
/// A page builder that parses one character token using the given factories and context and returns
/// metrics through an out parameter, plus a generic factory that creates and validates items.
/// </summary>
internal interface IPageBuilder2
{
    rbi GetBuilderState();
    nrr GetResources();
    anc GetOptions();
    bool TryParseToken(ICompressionFactory compressionFactory, ILayoutBuilder layoutBuilder, char token, IRenderContext context, out ITextMetrics2 metrics);
}

/// <summary>
/// The class constraint limits T to reference types.
/// </summary>
internal interface IFactory4<T> where T : class
{
    T Create();
    bool Validate(T item);
}
