/// <summary>
/// Creates an IMatrix2D paint from a render session and a node context.
/// </summary>
internal interface IPaintProvider
{
    IMatrix2D CreatePaint(IRenderSession2 session, NodeContext context);
}
