/// <summary>
/// Disposable node whose GetFont produces an IDOMImplementation for a creation context.
/// </summary>
internal interface IFontProvider : IDisposableNode
{
    IDOMImplementation GetFont(CreationContext context);
}
