/*
 * Base class for renderers that draw an element from a factory, a builder and a read context, then
 * return font metrics.
 */
using System.Diagnostics.CodeAnalysis;

internal abstract class ElementRendererBase
{
    internal abstract IFontMetrics Render(
        ICompressionFactory destres,
        IDrawingBuilder2 destobj,
        IReadContext stmdict);
}
