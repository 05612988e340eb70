/// <summary>
/// Renders at an expression point, returns an Offset, and can duplicate itself.
/// </summary>
internal interface IRenderable  {
    [osm(true)]
    Offset Render(Expression point);
    IRenderable Duplicate();
}
