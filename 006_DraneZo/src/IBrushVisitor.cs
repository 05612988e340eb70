/// <summary>
/// Visitor with one Visit overload for each brush node kind: solid, gradient and image.
/// </summary>
internal interface IBrushVisitor
{
    void Visit(SolidBrushNode brush);
    void Visit(GradientBrushNode brush);
    void Visit(ImageBrushNode brush);
}
