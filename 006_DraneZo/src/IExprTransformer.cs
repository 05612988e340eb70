/// <summary>
/// Transforms an item source with a pixel buffer, either into another item source or, given a
/// graphics sink and optionally a chain context, into a byte cell; a rewrite variant and a
/// parameterless Reset complete it.
/// </summary>
internal interface IExprTransformer
{
    IItemSource Transform(IItemSource source, IPixelBuffer buffer);
    IByteCell TransformWith(IItemSource source, IPixelBuffer buffer, GraphicsSink sink);
    IByteCell TransformFrom(ChainContext context, IItemSource source, IPixelBuffer buffer, GraphicsSink sink);
    IByteCell Rewrite(IItemSource source, IPixelBuffer buffer, GraphicsSink sink);
    void Reset();
}
