/*
 * Fluent path builder in which every method returns IPathBuilder2 so calls can chain. It covers
 * move, line and curve segments, arcs and rectangles, subpaths, close and reset, stroke, fill and
 * clip, state save and restore, and translate, scale and rotate.
 */
using System.Drawing.Drawing2D;

internal interface IPathBuilder2 : IElementBuilder
{
    IPathBuilder2 QuadraticCurveTo(double controlX, double controlY, double x, double y);

    IPathBuilder2 MoveTo(double x, double y);

    IPathBuilder2 LineTo(double x, double y);

    IPathBuilder2 BezierCurveTo(double control1X, double control1Y, double control2X, double control2Y, double x, double y);

    IPathBuilder2 ArcTo(double x1, double y1, double x2, double y2);

    IPathBuilder2 AddRect(double x, double y, double width, double height);

    IPathBuilder2 ClosePath();

    IPathBuilder2 BeginSubpath();

    IPathBuilder2 EndSubpath();
    IPathBuilder2 Reset();
    IPathBuilder2 Stroke();
    IPathBuilder2 Fill();
    IPathBuilder2 Clip();
    IPathBuilder2 SaveState();
    IPathBuilder2 RestoreState();
    IPathBuilder2 Translate();
    IPathBuilder2 Scale();
    IPathBuilder2 Rotate();
}
