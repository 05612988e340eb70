/// <summary>
/// Node that exposes Key and Text as ITextSource and Size as INumericValue2.
/// </summary>
internal interface IResourceSource2 : INodeContainer, IPdfElement, IDrawableNode
{
    global::ITextSource Key();

    global::ITextSource Text();

    global::INumericValue2 Size();
}
