/// <summary>
/// Builds an IMatrix layout from a rendering session and a render context.
/// </summary>
internal interface ILayoutBuilder {
    IMatrix BuildLayout(IRenderingSession session, IRenderContext3 context);
}
