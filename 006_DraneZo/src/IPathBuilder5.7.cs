/// <summary>
/// Fluent path builder: every method returns an IPathBuilder5, so shape, fill and transform calls
/// can be chained; shapes and fills can be appended or prepended, and translate and scale take
/// three axes.
/// </summary>
interface IPathBuilder5 : INodeTree {
    IPathBuilder5 AppendShape(IGraphicsContext shape);

    IPathBuilder5 PrependShape(IGraphicsContext shape);

    IPathBuilder5 AppendFill(IChildProvider fill);

    IPathBuilder5 PrependFill(IChildProvider fill);

    IPathBuilder5 Translate(double x, double y, double z);

    IPathBuilder5 Scale(double x, double y, double z);

    IPathBuilder5 Rotate(double angle);

    IPathBuilder5 Skew(double angle);

    /// <summary>
    /// Clip and Inset both take left, top, right and bottom edges rather than a size.
    /// </summary>
    IPathBuilder5 Clip(double left, double top, double right, double bottom);

    IPathBuilder5 Inset(double left, double top, double right, double bottom);
}
