/// <summary>
/// Creates a surface from a ResolveContext, an id and a name, and exposes state, settings and
/// metrics objects.
/// </summary>
internal interface IRenderContext
{
    IRangeSource CreateSurface(ResolveContext context, ushort id, string name);
    ITextSerializer GetState();
    IReaderWriter GetSettings();
    IOutputTarget GetMetrics();
}
