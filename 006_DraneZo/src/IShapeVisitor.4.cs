/// <summary>
/// Visitor with one overload each for rectangle, ellipse, line, polygon and path shapes.
/// </summary>
internal interface IShapeVisitor
{
    void Visit(RectangleShape shape);
    void Visit(EllipseShape shape);
    void Visit(LineShape shape);
    void Visit(PolygonShape shape);
    void Visit(PathShape shape);
}
