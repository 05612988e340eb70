/// <summary>
/// Builds a drawing context bound to a render surface and a page context.
/// </summary>
internal interface IShapingFactory
{
    IDrawingContext2 Create(IRenderSurface surface, IPageContext context);
}
