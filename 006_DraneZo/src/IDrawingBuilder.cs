/// <summary>
/// Fluent builder that names a drawing and adds named rectangles in integer or float coordinates.
/// </summary>
internal interface IDrawingBuilder : IDocumentBuilder
{
    IDrawingBuilder WithName(string name);
    IDrawingBuilder WithRect(string name, int x, int y, int width, int height);
    IDrawingBuilder WithRect(string name, float x, float y, float width, float height);
}
