/// <summary>
/// Service that creates a RenderFilter from a graphics context and filter options.
/// </summary>
[ExtensionKind(ElementKind.Service)]
internal interface IFilterFactory2
{
    RenderFilter Create(IGraphicsContext2 context, FilterOptions options);
}
