/*
 * Abstract factory that builds IImageProperties from compression, text layout and query contexts.
 */
#pragma warning disable
internal abstract class ParserBase
{
    internal abstract IImageProperties CreateParser(ICompressionFactory compressionFactory,
        ITextLayoutFactory layoutFactory, IQueryContext queryContext);
}
