/// <summary>
/// Abstract renderer that returns an IColorSpace from an ICompressionFactory, a fif and a
/// QueryRequest.
/// </summary>
internal abstract class PageRenderer
{
    internal abstract IColorSpace Render(ICompressionFactory p0, fif p1, QueryRequest p2);
}
