/// <summary>
/// Render context adding start and end font handles and a numeric style.
/// </summary>
internal interface IRenderContext : IOutlineNode, INode3, IElementContext
{
    FontHandle3 GetStartPoint();

    FontHandle3 GetEndPoint();

    INumericValue3 GetStyle3();
}
