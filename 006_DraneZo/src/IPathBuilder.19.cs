/// <summary>
/// Fluent path builder extending IGraphicsContext4. Every method returns IPathBuilder, so calls
/// such as CurveTo, Rotate and Dash can be chained, and coordinates are doubles, with HorizontalTo
/// and VerticalTo each taking a single coordinate.
/// </summary>
internal interface IPathBuilder : IGraphicsContext4
{
    IPathBuilder Reverse();
    IPathBuilder Flatten();
    IPathBuilder CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);
    IPathBuilder HorizontalTo(double x);
    IPathBuilder Add(ivr segment);
    IPathBuilder Apply(fri value);
    IPathBuilder VerticalTo(double y);
    IPathBuilder Dash(double[] pattern, double phase);
    IPathBuilder Transform(jdu matrix);
    IPathBuilder Rotate(double angle);
    IPathBuilder Text(string text);
}
