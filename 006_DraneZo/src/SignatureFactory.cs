/// <summary>
/// Implements IFilterTransform by wrapping each given FilterContext in a new ElementInterceptor
/// built with the graphics context and builder factory captured at construction.
/// </summary>
internal sealed class SignatureFactory : BuilderBase, IFilterTransform
{
    public SignatureFactory(IGraphicsContext graphicsContext, IBuilderFactory builderFactory)
    {
        this.graphicsContext = graphicsContext;
        this.builderFactory = builderFactory;
    }

    public FilterContext Transform(FilterContext context)
    {
        return new ElementInterceptor(graphicsContext, builderFactory, context);
    }

    private readonly IGraphicsContext graphicsContext;

    private readonly IBuilderFactory builderFactory;
}
